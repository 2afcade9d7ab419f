/*
 * Saves and restores the pickups parented under one root object using PlayerPrefs. Start checks a
 * first-game flag: on a first run it sets the flag and adds the initial coin prefab under the
 * root, and on later runs it rebuilds coins, eggs, gems and stars from saved keys. On save, which
 * OnApplicationQuit also triggers, level, experience and coin totals go to ObscuredPrefs with a
 * timestamp. save() then sorts each child of the root into a category by substrings in its name
 * and writes one colon-joined position and rotation string per object, plus a count per category.
 * The loaders read those counts and keys back in the same shapes and instantiate the matching
 * prefab under the root.
 */
using UnityEngine;
using System;

[System.Serializable]
public class LoadSaveData : MonoBehaviour {

    /// <summary>
    /// Parent of the saved objects: save() reads its direct children, and each loader parents new
    /// instances to it.
    /// </summary>
    public GameObject gsaveroot;
    /// <summary>
    /// Coin prefabs by slot as loaddatacoin indexes them: 0 plain coin, 1 big red, 2 big green, 3
    /// big blue.
    /// </summary>
    public GameObject[] gcoinprfary;
    /// <summary>
    /// Egg prefabs indexed by the egg number 0 to 19 that saveegg takes from a name; loaddataegg
    /// indexes it by that number for any index with a nonzero count.
    /// </summary>
    public GameObject[] geggprfary;
    /// <summary>
    /// Star prefabs by slot as loaddatastar indexes them: 0 red, 1 green, 2 blue.
    /// </summary>
    public GameObject[] gstarprfary;
    public GameObject ggemprf;
    /// <summary>
    /// Added under the root only on the first run; save() writes each of its children as a plain
    /// coin when its name contains init.
    /// </summary>
    public GameObject ginitcoin;


	// Use this for initialization
    public virtual void Start () {
        // Defaults to 1 when the key is missing, so a fresh install takes the else branch.
        int tmpfirstgame = PlayerPrefs.GetInt("isfirstgame", 1);
        if(tmpfirstgame == 0)
        {
            // The four loaders use separate keys and only add children to the root, so their order
            // affects only the child order under it.
            loaddatacoin();
            loaddataegg();
            loaddatagem();
            loaddatastar();
        }
        else
        {
            // Cleared before the initial coins are added, so every later start loads saved data
            // instead.
            PlayerPrefs.SetInt("isfirstgame", 0);
            // NGUITools.AddChild instantiates ginitcoin as a child of the root.
            NGUITools.AddChild(gsaveroot, ginitcoin);
        }
	}
	
    // Update is called once per frame
    public virtual void Update () {
	
	}

    /// <summary>
    /// When isinitgame is nonzero the save is skipped once and the flag reset to 0, so the next
    /// call saves; otherwise level, exp and coin from Single.inst are stored, then the time, then
    /// the root's children.
    /// </summary>
    public virtual void onsavegame()
    {
        // A missing key reads as 0, which means save normally.
        int tmpinitgame = PlayerPrefs.GetInt("isinitgame", 0);
        if (tmpinitgame != 0)
        {
            PlayerPrefs.SetInt("isinitgame", 0);
        }
        else
        {
            // These three values go through ObscuredPrefs while the object layouts use plain
            // PlayerPrefs, so the two sets must be read back through different APIs.
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("level", Single.inst.level.glevel);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("exp", Single.inst.level.gexp);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("coin", Single.inst.coinmng.gcoin);
            savegametime();
            save();
        }
    }

    /// <summary>
    /// Unity calls this when the application quits, so quitting runs the same save path, including
    /// the one-time skip.
    /// </summary>
    public virtual void OnApplicationQuit()
    {
        onsavegame();
    }
    
    
    /// <summary>
    /// Stores local time as year:month:day:hour:minute with unpadded fields, so a minute of 5 is
    /// written as 5 rather than 05 and field widths vary; seconds are dropped.
    /// </summary>
    public virtual void savegametime()
    {
        DateTime tmpnowtime = DateTime.Now;
        string restr = tmpnowtime.Year.ToString() + ":" + tmpnowtime.Month.ToString() + ":" + tmpnowtime.Day.ToString() + ":" + tmpnowtime.Hour.ToString() + ":" + tmpnowtime.Minute.ToString();
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString("gametime", restr);
    }


    /// <summary>
    /// Reads spawngemcount, then rebuilds one gem from spawngem&lt;index&gt; for each index from 0;
    /// a missing count gives 0 and loads nothing.
    /// </summary>
    public virtual void loaddatagem()
    {
        int tmpgemcount = 0;
        string savestr = null;
        string argtemp = null;
        Vector3 tmppos = new Vector3();
        Quaternion tmprot = new Quaternion();
        GameObject tmpobj = null;

        tmpgemcount = PlayerPrefs.GetInt("spawngemcount", 0);
        for (int j = 0; j < tmpgemcount; j = j + 1)
        {
            savestr = ("spawngem" + j);
            // GetString returns an empty string for a missing key, and the length check skips it,
            // so gaps in the sequence are tolerated.
            argtemp = PlayerPrefs.GetString(savestr);
            if (argtemp.Length != 0)
            {
                // Expects seven colon-separated fields in the order save() writes them: position
                // x, y, z, then rotation x, y, z, w; for example "1:2:0:0:0:0:1" places the object
                // at (1,2,0) with identity rotation.
                string[] words = argtemp.Split(':');
                tmppos.x = float.Parse(words[0]);
                tmppos.y = float.Parse(words[1]);
                tmppos.z = float.Parse(words[2]);
                tmprot.x = float.Parse(words[3]);
                tmprot.y = float.Parse(words[4]);
                tmprot.z = float.Parse(words[5]);
                tmprot.w = float.Parse(words[6]);
                // Instantiate receives the stored world position and rotation, and the parent is
                // set afterwards; assigning transform.parent keeps the world pose, so the saved
                // values stay in effect.
                tmpobj = (GameObject)Instantiate(ggemprf, tmppos, tmprot);
                tmpobj.transform.parent = gsaveroot.transform;
            }
        }
    }

    /// <summary>
    /// Runs three passes with identical parsing, one per colour, each with its own count key, key
    /// prefix and slot in gstarprfary.
    /// </summary>
    public virtual void loaddatastar()
    {
        int tmpcount = 0;
        string savestr = null;
        string argtemp = null;
        Vector3 tmppos = new Vector3();
        Quaternion tmprot = new Quaternion();
        GameObject tmpobj = null;

        // Red stars: spawnstarredcount entries named spawnstarred0, spawnstarred1 and so on.
        tmpcount = PlayerPrefs.GetInt("spawnstarredcount", 0);
        for (int star = 0; star < tmpcount; star = star + 1)
        {
            savestr = ("spawnstarred" + star);
            argtemp = PlayerPrefs.GetString(savestr);
            if (argtemp.Length != 0)
            {
                string[] words = argtemp.Split(':');
                tmppos.x = float.Parse(words[0]);
                tmppos.y = float.Parse(words[1]);
                tmppos.z = float.Parse(words[2]);
                tmprot.x = float.Parse(words[3]);
                tmprot.y = float.Parse(words[4]);
                tmprot.z = float.Parse(words[5]);
                tmprot.w = float.Parse(words[6]);
                tmpobj = (GameObject)Instantiate(gstarprfary[0], tmppos, tmprot);
                tmpobj.transform.parent = gsaveroot.transform;
            }
        }

        // Reuses tmpcount and the temporaries; each pass overwrites every field before use, so
        // nothing carries over from the red pass.
        tmpcount = PlayerPrefs.GetInt("spawnstargreencount", 0);
        for (int star = 0; star < tmpcount; star = star + 1)
        {
            savestr = ("spawnstargreen" + star);
            argtemp = PlayerPrefs.GetString(savestr);
            if (argtemp.Length != 0)
            {
                string[] words = argtemp.Split(':');
                tmppos.x = float.Parse(words[0]);
                tmppos.y = float.Parse(words[1]);
                tmppos.z = float.Parse(words[2]);
                tmprot.x = float.Parse(words[3]);
                tmprot.y = float.Parse(words[4]);
                tmprot.z = float.Parse(words[5]);
                tmprot.w = float.Parse(words[6]);
                tmpobj = (GameObject)Instantiate(gstarprfary[1], tmppos, tmprot);
                tmpobj.transform.parent = gsaveroot.transform;
            }
        }

        tmpcount = PlayerPrefs.GetInt("spawnstarbluecount", 0);
        for (int star = 0; star < tmpcount; star = star + 1)
        {
            savestr = ("spawnstarblue" + star);
            argtemp = PlayerPrefs.GetString(savestr);
            if (argtemp.Length != 0)
            {
                string[] words = argtemp.Split(':');
                tmppos.x = float.Parse(words[0]);
                tmppos.y = float.Parse(words[1]);
                tmppos.z = float.Parse(words[2]);
                tmprot.x = float.Parse(words[3]);
                tmprot.y = float.Parse(words[4]);
                tmprot.z = float.Parse(words[5]);
                tmprot.w = float.Parse(words[6]);
                tmpobj = (GameObject)Instantiate(gstarprfary[2], tmppos, tmprot);
                tmpobj.transform.parent = gsaveroot.transform;
            }
        }

    }

    /// <summary>
    /// Loops over all 20 egg indexes, the same size as save()'s eggarycnt array, reading
    /// spawneggcount&lt;i&gt; and then that many spawnegg&lt;i&gt;_&lt;j&gt; entries.
    /// </summary>
    public virtual void loaddataegg()
    {
        int tmpcount = 0;
        string savestr = null;
        string argtemp = null;
        Vector3 tmppos = new Vector3();
        Quaternion tmprot = new Quaternion();
        GameObject tmpobj = null;

        for (int i = 0; i < 20; i = i + 1)
        {
            savestr = ("spawneggcount" + i);
            // No default is given, so a missing count reads as 0 and that index loads nothing.
            tmpcount = PlayerPrefs.GetInt(savestr);
            for (int j = 0; j < tmpcount; j = j + 1)
            {
                // The key joins the egg index and the per-index counter with "_". For example
                // index 3, item 4 gives "spawnegg3_4", which is the same shape saveegg writes.
                savestr = ("spawnegg" + i + "_" + j);
                argtemp = PlayerPrefs.GetString(savestr);
                if (argtemp.Length != 0)
                {
                    string[] words = argtemp.Split(':');
                    tmppos.x = float.Parse(words[0]);
                    tmppos.y = float.Parse(words[1]);
                    tmppos.z = float.Parse(words[2]);
                    tmprot.x = float.Parse(words[3]);
                    tmprot.y = float.Parse(words[4]);
                    tmprot.z = float.Parse(words[5]);
                    tmprot.w = float.Parse(words[6]);
                    // The prefab is chosen by the outer index, so an egg saved under index 7
                    // returns as geggprfary[7].
                    tmpobj = (GameObject)Instantiate(geggprfary[i], tmppos, tmprot);
                    tmpobj.transform.parent = gsaveroot.transform;
                }
            }
        }
    }


    /// <summary>
    /// Four passes: plain coins into slot 0 and big red, green and blue coins into slots 1 to 3,
    /// each with its own count key and key prefix.
    /// </summary>
    public virtual void loaddatacoin()
    {
        int tmpcount = 0;
        string savestr = null;
        string argtemp = null;
        Vector3 tmppos = new Vector3();
        Quaternion tmprot = new Quaternion();
        GameObject tmpobj = null;

        // This count also covers the children of the init coin group, which save() writes under
        // the same spawncoin keys.
        tmpcount = PlayerPrefs.GetInt("spawncoincount", 0);
        for (int j = 0; j < tmpcount; j = j + 1)
        {
            savestr = ("spawncoin" + j);
            argtemp = PlayerPrefs.GetString(savestr);
            if (argtemp.Length != 0)
            {
                string[] words = argtemp.Split(':');
                tmppos.x = float.Parse(words[0]);
                tmppos.y = float.Parse(words[1]);
                tmppos.z = float.Parse(words[2]);
                tmprot.x = float.Parse(words[3]);
                tmprot.y = float.Parse(words[4]);
                tmprot.z = float.Parse(words[5]);
                tmprot.w = float.Parse(words[6]);
                tmpobj = (GameObject)Instantiate(gcoinprfary[0], tmppos, tmprot);
                tmpobj.transform.parent = gsaveroot.transform;
            }
        }


        tmpcount = PlayerPrefs.GetInt("spawncoinbigredcount", 0);
        for (int j = 0; j < tmpcount; j = j + 1)
        {
            savestr = ("spawncoinbigred" + j);
            argtemp = PlayerPrefs.GetString(savestr);
            if (argtemp.Length != 0)
            {
                string[] words = argtemp.Split(':');
                tmppos.x = float.Parse(words[0]);
                tmppos.y = float.Parse(words[1]);
                tmppos.z = float.Parse(words[2]);
                tmprot.x = float.Parse(words[3]);
                tmprot.y = float.Parse(words[4]);
                tmprot.z = float.Parse(words[5]);
                tmprot.w = float.Parse(words[6]);
                tmpobj = (GameObject)Instantiate(gcoinprfary[1], tmppos, tmprot);
                tmpobj.transform.parent = gsaveroot.transform;
            }
        }

        tmpcount = PlayerPrefs.GetInt("spawncoinbiggreencount", 0);
        for (int j = 0; j < tmpcount; j = j + 1)
        {
            savestr = ("spawncoinbiggreen" + j);
            argtemp = PlayerPrefs.GetString(savestr);
            if (argtemp.Length != 0)
            {
                string[] words = argtemp.Split(':');
                tmppos.x = float.Parse(words[0]);
                tmppos.y = float.Parse(words[1]);
                tmppos.z = float.Parse(words[2]);
                tmprot.x = float.Parse(words[3]);
                tmprot.y = float.Parse(words[4]);
                tmprot.z = float.Parse(words[5]);
                tmprot.w = float.Parse(words[6]);
                tmpobj = (GameObject)Instantiate(gcoinprfary[2], tmppos, tmprot);
                tmpobj.transform.parent = gsaveroot.transform;
            }
        }

        tmpcount = PlayerPrefs.GetInt("spawncoinbigbluecount", 0);
        for (int j = 0; j < tmpcount; j = j + 1)
        {
            savestr = ("spawncoinbigblue" + j);
            argtemp = PlayerPrefs.GetString(savestr);
            if (argtemp.Length != 0)
            {
                string[] words = argtemp.Split(':');
                tmppos.x = float.Parse(words[0]);
                tmppos.y = float.Parse(words[1]);
                tmppos.z = float.Parse(words[2]);
                tmprot.x = float.Parse(words[3]);
                tmprot.y = float.Parse(words[4]);
                tmprot.z = float.Parse(words[5]);
                tmprot.w = float.Parse(words[6]);
                tmpobj = (GameObject)Instantiate(gcoinprfary[3], tmppos, tmprot);
                tmpobj.transform.parent = gsaveroot.transform;
            }
        }
    }

    /// <summary>
    /// Writes each direct child of the root under a category key numbered by a per-category
    /// counter, then stores each counter as that category's count key. Keys at indexes past the new
    /// count are left as they were, and the loaders never read past the count.
    /// </summary>
    public virtual void save()
    {
        string savestr = null;
        string argtemp = null;
        int tmpcoincnt = 0;
        int redcoincnt = 0;
        int greencoincnt = 0;
        int bluecoincnt = 0;
        int redstarcnt = 0;
        int greenstarcnt = 0;
        int bluestarcnt = 0;
        int gemcnt = 0;
        int[] eggarycnt = new int[20];
        // Only direct children are visited here; nested objects are reached only for the init
        // group below.
        foreach (Transform child in gsaveroot.transform)
        {
            // Name tests are substring checks taken in order, and the first branch that hits
            // continue decides the category, so a name containing both big and red is saved only
            // as a big red coin and never reaches the star, egg or coin tests.
            if (child.gameObject.name.Contains("big"))
            {
                if(child.gameObject.name.Contains("red"))
                {
                    savestr = ("spawncoinbigred" + redcoincnt);
                    // Concatenation formats each float with its default ToString, giving the
                    // seven-field layout that the loaders split on colons.
                    argtemp = (child.position.x + ":" + child.position.y + ":" + child.position.z);
                    argtemp = argtemp + (":" + child.rotation.x + ":" + child.rotation.y + ":" + child.rotation.z + ":" + child.rotation.w);
                    PlayerPrefs.SetString(savestr, argtemp);
                    redcoincnt++;
                    continue;
                }

                if (child.gameObject.name.Contains("green"))
                {
                    savestr = ("spawncoinbiggreen" + greencoincnt);
                    argtemp = (child.position.x + ":" + child.position.y + ":" + child.position.z);
                    argtemp = argtemp + (":" + child.rotation.x + ":" + child.rotation.y + ":" + child.rotation.z + ":" + child.rotation.w);
                    PlayerPrefs.SetString(savestr, argtemp);
                    greencoincnt++;
                    continue;
                }

                if (child.gameObject.name.Contains("blue"))
                {
                    savestr = ("spawncoinbigblue" + bluecoincnt);
                    argtemp = (child.position.x + ":" + child.position.y + ":" + child.position.z);
                    argtemp = argtemp + (":" + child.rotation.x + ":" + child.rotation.y + ":" + child.rotation.z + ":" + child.rotation.w);
                    PlayerPrefs.SetString(savestr, argtemp);
                    bluecoincnt++;
                    continue;
                }
            }

            // A big name without red, green or blue falls through to these later tests.
            if(child.gameObject.name.Contains("star"))
            {
                if (child.gameObject.name.Contains("red"))
                {
                    savestr = ("spawnstarred" + redstarcnt);
                    argtemp = (child.position.x + ":" + child.position.y + ":" + child.position.z);
                    argtemp = argtemp + (":" + child.rotation.x + ":" + child.rotation.y + ":" + child.rotation.z + ":" + child.rotation.w);
                    PlayerPrefs.SetString(savestr, argtemp);
                    redstarcnt++;
                    continue;
                }

                if (child.gameObject.name.Contains("green"))
                {
                    savestr = ("spawnstargreen" + greenstarcnt);
                    argtemp = (child.position.x + ":" + child.position.y + ":" + child.position.z);
                    argtemp = argtemp + (":" + child.rotation.x + ":" + child.rotation.y + ":" + child.rotation.z + ":" + child.rotation.w);
                    PlayerPrefs.SetString(savestr, argtemp);
                    greenstarcnt++;
                    continue;
                }

                if (child.gameObject.name.Contains("blue"))
                {
                    savestr = ("spawnstarblue" + bluestarcnt);
                    argtemp = (child.position.x + ":" + child.position.y + ":" + child.position.z);
                    argtemp = argtemp + (":" + child.rotation.x + ":" + child.rotation.y + ":" + child.rotation.z + ":" + child.rotation.w);
                    PlayerPrefs.SetString(savestr, argtemp);
                    bluestarcnt++;
                    continue;
                }
            }

            // saveegg writes the key and advances the per-index counter in eggarycnt, which stays
            // shared across the whole loop.
            if (child.gameObject.name.Contains("egg"))
            {
                saveegg(child, eggarycnt);
                continue;
            }

            // The plain coin, gem and init tests have no continue, so a name matching more than
            // one of them is written in each matching category.
            if (child.gameObject.name.Contains("coin"))
            {
                savestr = ("spawncoin" + tmpcoincnt);
                argtemp = (child.position.x + ":" + child.position.y + ":" + child.position.z);
                argtemp = argtemp + (":" + child.rotation.x + ":" + child.rotation.y + ":" + child.rotation.z + ":" + child.rotation.w);
                PlayerPrefs.SetString(savestr, argtemp);
                tmpcoincnt++;
            }

            if (child.gameObject.name.Contains("gem"))
            {
                savestr = ("spawngem" + gemcnt);
                argtemp = (child.position.x + ":" + child.position.y + ":" + child.position.z);
                argtemp = argtemp + (":" + child.rotation.x + ":" + child.rotation.y + ":" + child.rotation.z + ":" + child.rotation.w);
                PlayerPrefs.SetString(savestr, argtemp);
                gemcnt++;
            }

            // Each child of an init group is saved as a plain coin, continuing the same tmpcoincnt
            // sequence, so on the next load they come back as separate gcoinprfary[0] instances
            // directly under the root.
            if (child.gameObject.name.Contains("init"))
            {
                foreach (Transform childinit in child.transform)
                {
                    savestr = ("spawncoin" + tmpcoincnt);
                    argtemp = (childinit.position.x + ":" + childinit.position.y + ":" + childinit.position.z);
                    argtemp = argtemp + (":" + childinit.rotation.x + ":" + childinit.rotation.y + ":" + childinit.rotation.z + ":" + childinit.rotation.w);
                    PlayerPrefs.SetString(savestr, argtemp);
                    tmpcoincnt++;
                }
            }
        }

        // Counts are written after the loop, so each equals the number of keys just written for
        // its category; zero means that category loads nothing.
        PlayerPrefs.SetInt("spawncoincount", tmpcoincnt);
        PlayerPrefs.SetInt("spawncoinbigredcount", redcoincnt);
        PlayerPrefs.SetInt("spawncoinbiggreencount", greencoincnt);
        PlayerPrefs.SetInt("spawncoinbigbluecount", bluecoincnt);
        PlayerPrefs.SetInt("spawnstarredcount", redstarcnt);
        PlayerPrefs.SetInt("spawnstargreencount", greenstarcnt);
        PlayerPrefs.SetInt("spawnstarbluecount", bluestarcnt);
        PlayerPrefs.SetInt("spawngemcount", gemcnt);
        // All 20 egg counts are written, including zeros, so indexes emptied since the last save
        // read as empty on load.
        for (int i = 0; i<eggarycnt.Length; i = i + 1)
        {
            savestr = ("spawneggcount" + i);
            PlayerPrefs.SetInt(savestr, eggarycnt[i]);
        }
    }


    /// <summary>
    /// Finds the egg index from digits in the name, writes the object under
    /// spawnegg&lt;index&gt;_&lt;count&gt; and increments that index's slot in the caller's counter
    /// array.
    /// </summary>
    public virtual void saveegg (Transform child, int[] eggarycnt) {
	    string savestr=null;
	    string argtemp=null;
	    int tmpcnt;
	    int tmpindex = 0;

	    // Each test overwrites the previous one, so the last matching number wins: a name
	    // containing 12 also contains 1 and 2, but the later check for 12 sets 12. A name with no
	    // digit gives index 0.
	    if(child.gameObject.name.Contains("0")) tmpindex = 0;
	    if(child.gameObject.name.Contains("1")) tmpindex = 1;
	    if(child.gameObject.name.Contains("2")) tmpindex = 2;
	    if(child.gameObject.name.Contains("3")) tmpindex = 3;
	    if(child.gameObject.name.Contains("4")) tmpindex = 4;
	    if(child.gameObject.name.Contains("5")) tmpindex = 5;
	    if(child.gameObject.name.Contains("6")) tmpindex = 6;
	    if(child.gameObject.name.Contains("7")) tmpindex = 7;
	    if(child.gameObject.name.Contains("8")) tmpindex = 8;
	    if(child.gameObject.name.Contains("9")) tmpindex = 9;
	    if(child.gameObject.name.Contains("10")) tmpindex = 10;
	    if(child.gameObject.name.Contains("11")) tmpindex = 11;
	    if(child.gameObject.name.Contains("12")) tmpindex = 12;
	    if(child.gameObject.name.Contains("13")) tmpindex = 13;
	    if(child.gameObject.name.Contains("14")) tmpindex = 14;
	    if(child.gameObject.name.Contains("15")) tmpindex = 15;
	    if(child.gameObject.name.Contains("16")) tmpindex = 16;
	    if(child.gameObject.name.Contains("17")) tmpindex = 17;
	    if(child.gameObject.name.Contains("18")) tmpindex = 18;
	    if(child.gameObject.name.Contains("19")) tmpindex = 19;
	
	    // The current count for this index is also the next free item number, starting at 0.
	    tmpcnt = eggarycnt[tmpindex];
	    // Same key shape as loaddataegg reads: the egg index, "_" and the count, for example
	    // index 7, first item gives "spawnegg7_0".
	    savestr = ("spawnegg" + tmpindex + "_" + tmpcnt);
	    argtemp = (child.position.x + ":" + child.position.y + ":" + child.position.z);
	    argtemp = argtemp + (":" + child.rotation.x + ":" + child.rotation.y + ":" + child.rotation.z + ":" + child.rotation.w);
	    PlayerPrefs.SetString(savestr, argtemp);
	    tmpcnt++;
	    // Written back into the caller's array, so save() has the total when it stores
	    // spawneggcount<index>.
	    eggarycnt[tmpindex] = tmpcnt;
    }
		
}
