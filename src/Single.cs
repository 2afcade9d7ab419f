/*
 * Exposes itself through a static instance set in Awake, holds inspector references to the game's
 * UI, manager and store components, and shuffles arrays in place.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class Single : MonoBehaviour
{
    [System.NonSerialized]
    public static Single inst;
    public GameUI gameui;
    public ConfirmUI confirmui;
    public CoinManager coinmng;
    public GemManager gemmng;
    public Stage stage;
    public SlotMachine slotmachine;
    public SucZone suczone;
    public CoinShopUI coinshopui;
    public GemShopUI gemshopui;
    public MenuUI menuui;
    public EggUI eggui;
    public Setting setting;
    public Sound sound;
    public Billing billing;
    public Level level;
    public Shaker shaker;
    public OneStore onestore;
    public NStore nstore;

    public void Awake()
    {
        inst = this;
    }

    public Array shufflearray(Array inary)
    {
        for (int i = (inary.length - 1); i > 0; i--)
        {
            // Random.Range with ints excludes the max, so randomIndex is 0 to i-1; with i = 3 it
            // picks 0, 1 or 2, never 3.
            int randomIndex = Random.Range(0, i);
            object temp = inary[i];
            inary[i] = inary[randomIndex];
            inary[randomIndex] = temp;
        }
        return inary;
    }
}
