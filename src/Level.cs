/*
 * Tracks player level and experience in anti-cheat obscured values, loaded from ObscuredPrefs
 * under the keys level and exp. addexp adds experience, applies at most one level-up per call and
 * starts the levelup coroutine. The coroutine plays the effect and updates the tier in
 * gcovbeltfsm. After 5 seconds it drops 30 coins and calls the gem drop.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class Level : MonoBehaviour {
  /// <summary>
  /// Experience needed to leave the current level; it is derived from glevel in Awake and addexp,
  /// not loaded.
  /// </summary>
  ObscuredInt gnextexp;		// 불러오기

  public ObscuredInt gexp;		//savetag
  public ObscuredInt glevel;	//savetag

  public PlayMakerFSM	gcovbeltfsm;

  public int	gmaxlevel;
  // Use this for initialization
  void Awake()
  {
    glevel = ObscuredPrefs.GetInt( "level", 0 );
    gexp = ObscuredPrefs.GetInt( "exp", 0 );

    int level = glevel;
    gnextexp = leveltoexp( level + 1 );
  }

  void Start()
  {
    updatelevelui();
    updategamelevel();
  }

  // Update is called once per frame
  void Update()
  {

  }

  public void testlevelup()
  {
    int level;
    int exp;
    int reqexp;
    int giveexp;

    level = glevel;
    exp = gexp;
    reqexp = leveltoexp( level + 1 ); //update할때는 +1
    // Gives just enough to pass the threshold: at level 0 with 0 exp the threshold is 50, so 51 is
    // added and 1 exp remains.
    giveexp = reqexp - exp + 1;
    addexp( giveexp );
  }

  public IEnumerator levelup()
  {
    Single.inst.gameui.playlevelup();

    updategamelevel();

    yield return new WaitForSeconds( 5.0f );

    Single.inst.coinmng.dropcoin( 30 );
    Single.inst.gemmng.drop();
  }

  public int leveltogamelevel()
  {
    int level;
    int retval = 0;

    level = glevel;

    // Maps level to a tier from 0 to 6: below 5 gives 0, 5 to 14 gives 1, and 105 or more gives 6.
    if( level >= 5 && level < 15 )
      retval = 1;

    if( level >= 15 && level < 30 )
      retval = 2;

    if( level >= 30 && level < 50 )
      retval = 3;

    if( level >= 50 && level < 75 )
      retval = 4;

    if( level >= 75 && level < 105 )
      retval = 5;

    if( level >= 105 )
      retval = 6;

    return retval;
  }

  public void updategamelevel()
  {
    int level;
    level = leveltogamelevel();
    gcovbeltfsm.FsmVariables.GetFsmInt( "gamelevel" ).Value = level;
  }

  public void updatelevelui()
  {
    Single.inst.gameui.updatelevelui( glevel, gexp, gnextexp );
  }

  public void addexp( int inval )
  {
    int level;
    int exp;
    int nextexp;

    level = glevel;

    // At gmaxlevel or above, experience is dropped and the UI is not refreshed.
    if( level >= gmaxlevel )
      return;		//max level

    exp = gexp;
    exp = exp + inval;
    nextexp = gnextexp;

    // Only one level-up happens per call, and the surplus carries over, so a gain past two
    // thresholds leaves exp above the new gnextexp.
    if( exp >= nextexp )
    {
      exp = exp - nextexp;
      level++;	//level up

      glevel = level;

      nextexp = leveltoexp( level + 1 );
      gnextexp = nextexp;


      StartCoroutine( levelup() );
    }

    gexp = exp;
    updatelevelui();
  }

  public int leveltoexp( int inval )
  {
    float lval;
    float lgra;

    lval = inval;
    // Computes 0.5n² + 49.5n, rounded: level 1 needs 50, level 2 needs 101, and level 10 needs
    // 545.
    lgra = 0.5f * lval * lval + 49.5f * lval;
    return Mathf.RoundToInt( lgra );
  }
}
