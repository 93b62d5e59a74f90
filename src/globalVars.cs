/*
 * Copies Inspector-assigned scene objects into static fields so any script can reach the player,
 * camera, canvas, hit audio and manager components without a lookup. Start fills each static from
 * its instance counterpart, then fetches components from the player, the camera, the canvas and
 * this GameObject. Until Start runs, those statics hold null or values left from an earlier scene.
 */
using UnityStandardAssets.Characters.FirstPerson;
using UnityEngine;

public class globalVars : MonoBehaviour {

    /// <summary>
    /// Shared state flags start false; nothing in this class changes them.
    /// </summary>
    public static bool isPaused;
    public static bool isInVehicle;
    public static bool isInUI;
    public static bool isHolding;

    public static GameObject PLY;
    public GameObject player;
    public static FirstPersonController FPC;
    public static CharacterController CC;
    public static playerStats PS;
    public static PlayerHP PHP;

    public static GameObject PCAM;
    public GameObject playerCam;
    public static raycastInteract RIS;
    public static moveObject MOS;

    public static AudioSource hitAS;
    public AudioSource hitAudioSource;

    public static GameObject canvas;
    public GameObject canvasGO;
    public static NeoFader NF;

    public static GameObject reflectionsGO;

    public static pauseMenu PMS;
    public static infotext ITS;

    public static staffSpawner SS;
    public static cartSpawn CS;

    public static dayNightCycle DNC;

    public static GameObject cart;

    public static AudioClip hitSound;
    public AudioClip objectHitSound;

    // Use this for initialization
    void Start () {
        PLY = player;
        FPC = player.GetComponent<FirstPersonController>();
        CC = player.GetComponent<CharacterController>();
        PS = player.GetComponent<playerStats>();
        PHP = player.GetComponent<PlayerHP>();

        PCAM = playerCam;
        RIS = playerCam.GetComponent<raycastInteract>();
        MOS = playerCam.GetComponent<moveObject>();

        hitAS = hitAudioSource;

        canvas = canvasGO;
        NF = canvas.GetComponent<NeoFader>();

        // Manager components are looked up on this GameObject; a missing one leaves its static
        // null.
        PMS = GetComponent<pauseMenu>();
        ITS = GetComponent<infotext>();
        SS = GetComponent<staffSpawner>();
        CS = GetComponent<cartSpawn>();
        DNC = GetComponent<dayNightCycle>();

        hitSound = objectHitSound;
    }
}
