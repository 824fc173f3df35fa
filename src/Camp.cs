/*
 * Runs one camp that grows through building tiers as its Life rises, collapses when Life reaches
 * zero, and draws a health bar over itself on screen. Trigger contacts change Life: ogre attacks
 * and the apocalypes tag lower it, and People raise it. Each frame Update clamps Life, sets the
 * object's tag to Camp, CompletedCamp, BarrierCamp's follow-up or CollapseCamp, and swaps the
 * visible model, collider and target marker when Life enters a new 1000-wide band. LateUpdate then
 * places both health bar textures under the camp's screen position and sizes the fill from Life.
 * Life, buildingLevel and the object's own tag are the state these steps share.
 */
using System;
using UnityEngine;

[Serializable]
public class Camp : MonoBehaviour
{
    /// <summary>
    /// Model prefabs indexed by level: slot 0 is the model spawned on collapse and slots 1 to 16
    /// are the tiers, so Update needs at least 17 entries here.
    /// </summary>
    public Transform[] Building;
    public int Life = 30;
    /// <summary>
    /// Update clamps Life to this each frame, so tiers above level 1 are reachable only when it is
    /// set above 1000; with the default 80, Life stays in the first band and the camp never leaves
    /// level 1.
    /// </summary>
    public int MaximumLife = 80;
    /// <summary>
    /// Added to Life for each People object that enters the trigger while SystemLib.stopRespawn is
    /// off.
    /// </summary>
    public int gainLife = 10;
    public BoxCollider CampCollider;
    public GameObject CampTarget;
    private Transform modelTransform;
    private GameObject CampModel;
    /// <summary>
    /// Tag put on each spawned model so CampModel can be found again with FindWithTag; Unity
    /// requires it to be a tag defined in the project.
    /// </summary>
    public string tagName = "Camp01";
    /// <summary>
    /// Level of the model now shown: 0 after collapse, 1 to 16 for the tiers. Comparing it with the
    /// band Life falls in makes each swap run once instead of every frame.
    /// </summary>
    private int buildingLevel = 1;
    private bool GetLife;
    private bool GetHit;
    /// <summary>
    /// Seconds a BarrierCamp tag lasts before Update resolves it; startBarrier counts up toward it.
    /// </summary>
    private readonly float BarrierTime = 10f;
    private float startBarrier;
    public AudioSource sound;
    /// <summary>
    /// clip[0] plays when the camp drops to a lower tier, clip[1] when it rises, and clip[2] on
    /// collapse.
    /// </summary>
    public AudioClip[] clip;
    public Transform campDestroyEffect;
    /// <summary>
    /// HP[0] keeps its full width, while HP[1] is the fill that LateUpdate narrows as Life falls.
    /// </summary>
    public GUITexture[] HP;
    /// <summary>
    /// Holds HP[0]'s starting inset; its width is the full bar width, and half of it centres the
    /// bar.
    /// </summary>
    private Rect newRect;
    private float maxHP;
    private float halfWidth;
    private Camera cam;
    private Vector3 hpPosition;
    /// <summary>
    /// Screen width over 480, used to scale the bar's vertical offset with resolution.
    /// </summary>
    private float ratio;

    public void Start()
    {
        // On a 960-pixel-wide screen ratio is 2, so LateUpdate puts the bar 80 pixels below the
        // camp.
        ratio = Screen.width / 480f;
        newRect = HP[0].pixelInset;
        maxHP = newRect.width;
        halfWidth = maxHP / 2;
        Rect rect = HP[0].pixelInset;
        rect.width = newRect.width;
        rect.height = newRect.height;
        HP[0].pixelInset = rect;
        // Gives HP[1] the same width and height as HP[0], so the full fill covers the frame
        // exactly.
        rect = HP[1].pixelInset;
        rect.width = newRect.width;
        rect.height = newRect.height;
        HP[1].pixelInset = rect;
        // The camera is looked up once here; LateUpdate projects through it every frame.
        cam = GameObject.FindWithTag("MainCamera").camera;
        // Spawns the level 1 model at the camp's own position and rotation.
        modelTransform = (Transform)Instantiate(Building[1], transform.position, transform.rotation);
        modelTransform.gameObject.tag = tagName;
        // CampModel is fetched by tag rather than taken from modelTransform; Update destroys it on
        // each tier change.
        CampModel = GameObject.FindWithTag(tagName);
        // Level 1 matches the default Life of 30, which lies in the 1 to 1000 band, so the first
        // Update finds no change and spawns nothing.
        buildingLevel = 1;
    }

    public void LateUpdate()
    {
        // Screen point of the camp in pixels, the same units as pixelInset.
        hpPosition = cam.WorldToScreenPoint(transform.position);
        Rect rect = HP[0].pixelInset;
        // Subtracting half the bar width centres the bar on the camp. Both textures share this
        // left edge, so the fill's right end moves left as Life falls.
        rect.x = hpPosition.x - halfWidth;
        // Screen y grows upward, so subtracting the scaled offset puts the bar below the camp.
        rect.y = hpPosition.y - 40 * ratio;
        HP[0].pixelInset = rect;
        rect = HP[1].pixelInset;
        rect.x = hpPosition.x - halfWidth;
        rect.y = hpPosition.y - 40 * ratio;
        // Fill width is proportional to Life, and empty at or below zero. For example, a width of
        // 100, MaximumLife 80 and Life 30 give 37.5.
        rect.width = (newRect.width / MaximumLife) * Math.Max(Life, 0);
        HP[1].pixelInset = rect;
    }

    public void Update()
    {
        // The camp's sound plays at full volume only while no Balloon-tagged object exists. Any
        // Balloon mutes it, including the tier and collapse clips below, which use this same
        // AudioSource.
        if (GameObject.FindGameObjectsWithTag("Balloon").Length == 0)
        {
            if (sound.volume < 1)
            {
                sound.volume = 1f;
            }
        }
        else if (sound.volume > 0)
        {
            sound.volume = 0f;
        }
        // Target marker: in selection mode it shows on every camp not yet completed; in barrier
        // mode it shows on all camps; otherwise it is hidden.
        if (SystemLib.selectedCamp)
        {
            if (gameObject.tag == "CompletedCamp")
            {
                CampTarget.renderer.enabled = false;
            }
            else
            {
                CampTarget.renderer.enabled = true;
            }
        }
        else if (SystemLib.barrierCamp)
        {
            CampTarget.renderer.enabled = true;
            // Resetting the counter each frame keeps a running barrier from expiring while barrier
            // mode stays on, because the count then never builds past one frame's time.
            startBarrier = 0;
        }
        else
        {
            CampTarget.renderer.enabled = false;
        }
        // A destroyed Unity object compares equal to null, so this fetches the new model by tag
        // after a swap.
        if (CampModel == null)
        {
            CampModel = GameObject.FindWithTag(tagName);
        }
        // A BarrierCamp ends after BarrierTime seconds and becomes CompletedCamp if Life is full,
        // else Camp. Until then, the living-camp tag logic below leaves it alone, and
        // OnTriggerEnter ignores ogre attacks.
        if (gameObject.tag == "BarrierCamp")
        {
            startBarrier += Time.deltaTime;
            if (startBarrier > BarrierTime)
            {
                startBarrier = 0;
                if (Life >= MaximumLife)
                {
                    gameObject.tag = "CompletedCamp";
                }
                else
                {
                    gameObject.tag = "Camp";
                }
            }
        }
        // The collapse tag is set on every frame that Life stays at or below zero, but the model
        // swap runs only once because buildingLevel becomes 0.
        if (Life <= 0)
        {
            gameObject.tag = "CollapseCamp";
            if (buildingLevel != 0)
            {
                Instantiate(campDestroyEffect, transform.position, Quaternion.identity);
                Destroy(CampModel);
                modelTransform = (Transform)Instantiate(Building[0], transform.position, transform.rotation);
                modelTransform.gameObject.tag = tagName;
                CampModel = GameObject.FindWithTag(tagName);
                sound.clip = clip[2];
                sound.Play();
                buildingLevel = 0;
                // A collapsed camp gets the small 2×2×2 centred collider and the 0.25 marker at x
                // 0, the same as levels 1 to 3.
                CampCollider.size = new Vector3(2f, 2f, 2f);
                CampCollider.center = new Vector3(0f, 0f, 0f);
                CampTarget.transform.localScale = new Vector3(0.25f, 0.25f, 0.25f);
                Vector3 localPosition = CampTarget.transform.localPosition;
                localPosition.x = 0;
                CampTarget.transform.localPosition = localPosition;
            }
        }
        else
        {
            // Life above MaximumLife is pulled back to it here, so gains beyond the cap are lost.
            // Example: MaximumLife 80 and Life 75 plus a gain of 10 give 85, which becomes 80, and
            // the camp is tagged CompletedCamp unless a barrier holds.
            if (Life >= MaximumLife)
            {
                Life = MaximumLife;
                if (gameObject.tag != "BarrierCamp")
                {
                    gameObject.tag = "CompletedCamp";
                }
            }
            else if (gameObject.tag != "BarrierCamp")
            {
                // Any living camp below full, including one just raised from collapse, goes back
                // to Camp unless a barrier holds.
                gameObject.tag = "Camp";
            }
            // Each band from k×1000+1 to (k+1)×1000 selects level k+1, from level 1 for 1 to 1000
            // up to level 16 for 15001 to 16000. Life above 16000 matches no band and keeps the
            // current model. The band comes straight from Life, so a jump from 2500 to 5500 goes
            // from level 3 to level 6 in one swap.
            if (Life > 15000 && Life <= 16000)
            {
                if (buildingLevel != 16)
                {
                    Destroy(CampModel);
                    modelTransform = (Transform)Instantiate(Building[16], transform.position, transform.rotation);
                    modelTransform.gameObject.tag = tagName;
                    CampModel = GameObject.FindWithTag(tagName);
                    // Level 16 is the top tier, so arriving here is always a rise and plays the
                    // upgrade clip.
                    sound.clip = clip[1];
                    sound.Play();
                    buildingLevel = 16;
                    // Levels 13 to 16 use the largest collider, 3.5×4×2, offset 0.5 on x. Levels 7
                    // to 16 also share the 0.4 target marker shifted 0.5 on x.
                    CampCollider.size = new Vector3(3.5f, 4f, 2f);
                    CampCollider.center = new Vector3(0.5f, 0f, 0f);
                    CampTarget.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
                    Vector3 localPosition = CampTarget.transform.localPosition;
                    localPosition.x = 0.5f;
                    CampTarget.transform.localPosition = localPosition;
                }
            }
            else if (Life > 14000 && Life <= 15000)
            {
                if (buildingLevel != 15)
                {
                    Destroy(CampModel);
                    modelTransform = (Transform)Instantiate(Building[15], transform.position, transform.rotation);
                    modelTransform.gameObject.tag = tagName;
                    CampModel = GameObject.FindWithTag(tagName);
                    // Coming from a higher level means Life fell, so the downgrade clip plays.
                    // Coming from a lower level or from collapse plays the upgrade clip.
                    if (buildingLevel > 15)
                    {
                        sound.clip = clip[0];
                        sound.Play();
                    }
                    else
                    {
                        sound.clip = clip[1];
                        sound.Play();
                    }
                    buildingLevel = 15;
                    CampCollider.size = new Vector3(3.5f, 4f, 2f);
                    CampCollider.center = new Vector3(0.5f, 0f, 0f);
                    CampTarget.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
                    Vector3 localPosition = CampTarget.transform.localPosition;
                    localPosition.x = 0.5f;
                    CampTarget.transform.localPosition = localPosition;
                }
            }
            else if (Life > 13000 && Life <= 14000)
            {
                if (buildingLevel != 14)
                {
                    Destroy(CampModel);
                    modelTransform = (Transform)Instantiate(Building[14], transform.position, transform.rotation);
                    modelTransform.gameObject.tag = tagName;
                    CampModel = GameObject.FindWithTag(tagName);
                    if (buildingLevel > 14)
                    {
                        sound.clip = clip[0];
                        sound.Play();
                    }
                    else
                    {
                        sound.clip = clip[1];
                        sound.Play();
                    }
                    buildingLevel = 14;
                    CampCollider.size = new Vector3(3.5f, 4f, 2f);
                    CampCollider.center = new Vector3(0.5f, 0f, 0f);
                    CampTarget.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
                    Vector3 localPosition = CampTarget.transform.localPosition;
                    localPosition.x = 0.5f;
                    CampTarget.transform.localPosition = localPosition;
                }
            }
            else if (Life > 12000 && Life <= 13000)
            {
                if (buildingLevel != 13)
                {
                    Destroy(CampModel);
                    modelTransform = (Transform)Instantiate(Building[13], transform.position, transform.rotation);
                    modelTransform.gameObject.tag = tagName;
                    CampModel = GameObject.FindWithTag(tagName);
                    if (buildingLevel > 13)
                    {
                        sound.clip = clip[0];
                        sound.Play();
                    }
                    else
                    {
                        sound.clip = clip[1];
                        sound.Play();
                    }
                    buildingLevel = 13;
                    CampCollider.size = new Vector3(3.5f, 4f, 2f);
                    CampCollider.center = new Vector3(0.5f, 0f, 0f);
                    CampTarget.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
                    Vector3 localPosition = CampTarget.transform.localPosition;
                    localPosition.x = 0.5f;
                    CampTarget.transform.localPosition = localPosition;
                }
            }
            else if (Life > 11000 && Life <= 12000)
            {
                if (buildingLevel != 12)
                {
                    Destroy(CampModel);
                    modelTransform = (Transform)Instantiate(Building[12], transform.position, transform.rotation);
                    modelTransform.gameObject.tag = tagName;
                    CampModel = GameObject.FindWithTag(tagName);
                    if (buildingLevel > 12)
                    {
                        sound.clip = clip[0];
                        sound.Play();
                    }
                    else
                    {
                        sound.clip = clip[1];
                        sound.Play();
                    }
                    buildingLevel = 12;
                    // Levels 4 to 12 use the 3×3×2 collider.
                    CampCollider.size = new Vector3(3f, 3f, 2f);
                    CampCollider.center = new Vector3(0.5f, 0f, 0f);
                    CampTarget.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
                    Vector3 localPosition = CampTarget.transform.localPosition;
                    localPosition.x = 0.5f;
                    CampTarget.transform.localPosition = localPosition;
                }
            }
            else if (Life > 10000 && Life <= 11000)
            {
                if (buildingLevel != 11)
                {
                    Destroy(CampModel);
                    modelTransform = (Transform)Instantiate(Building[11], transform.position, transform.rotation);
                    modelTransform.gameObject.tag = tagName;
                    CampModel = GameObject.FindWithTag(tagName);
                    if (buildingLevel > 11)
                    {
                        sound.clip = clip[0];
                        sound.Play();
                    }
                    else
                    {
                        sound.clip = clip[1];
                        sound.Play();
                    }
                    buildingLevel = 11;
                    CampCollider.size = new Vector3(3f, 3f, 2f);
                    // Level 11 alone centres its collider at -0.5 on x; the other tiers from 4 to
                    // 12 use 0.5.
                    CampCollider.center = new Vector3(-0.5f, 0f, 0f);
                    CampTarget.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
                    Vector3 localPosition = CampTarget.transform.localPosition;
                    localPosition.x = 0.5f;
                    CampTarget.transform.localPosition = localPosition;
                }
            }
            else if (Life > 9000 && Life <= 10000)
            {
                if (buildingLevel != 10)
                {
                    Destroy(CampModel);
                    modelTransform = (Transform)Instantiate(Building[10], transform.position, transform.rotation);
                    modelTransform.gameObject.tag = tagName;
                    CampModel = GameObject.FindWithTag(tagName);
                    if (buildingLevel > 10)
                    {
                        sound.clip = clip[0];
                        sound.Play();
                    }
                    else
                    {
                        sound.clip = clip[1];
                        sound.Play();
                    }
                    buildingLevel = 10;
                    CampCollider.size = new Vector3(3f, 3f, 2f);
                    CampCollider.center = new Vector3(0.5f, 0f, 0f);
                    CampTarget.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
                    Vector3 localPosition = CampTarget.transform.localPosition;
                    localPosition.x = 0.5f;
                    CampTarget.transform.localPosition = localPosition;
                }
            }
            else if (Life > 8000 && Life <= 9000)
            {
                if (buildingLevel != 9)
                {
                    Destroy(CampModel);
                    modelTransform = (Transform)Instantiate(Building[9], transform.position, transform.rotation);
                    modelTransform.gameObject.tag = tagName;
                    CampModel = GameObject.FindWithTag(tagName);
                    if (buildingLevel > 9)
                    {
                        sound.clip = clip[0];
                        sound.Play();
                    }
                    else
                    {
                        sound.clip = clip[1];
                        sound.Play();
                    }
                    buildingLevel = 9;
                    CampCollider.size = new Vector3(3f, 3f, 2f);
                    CampCollider.center = new Vector3(0.5f, 0f, 0f);
                    CampTarget.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
                    Vector3 localPosition = CampTarget.transform.localPosition;
                    localPosition.x = 0.5f;
                    CampTarget.transform.localPosition = localPosition;
                }
            }
            else if (Life > 7000 && Life <= 8000)
            {
                if (buildingLevel != 8)
                {
                    Destroy(CampModel);
                    modelTransform = (Transform)Instantiate(Building[8], transform.position, transform.rotation);
                    modelTransform.gameObject.tag = tagName;
                    CampModel = GameObject.FindWithTag(tagName);
                    if (buildingLevel > 8)
                    {
                        sound.clip = clip[0];
                        sound.Play();
                    }
                    else
                    {
                        sound.clip = clip[1];
                        sound.Play();
                    }
                    buildingLevel = 8;
                    CampCollider.size = new Vector3(3f, 3f, 2f);
                    CampCollider.center = new Vector3(0.5f, 0f, 0f);
                    CampTarget.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
                    Vector3 localPosition = CampTarget.transform.localPosition;
                    localPosition.x = 0.5f;
                    CampTarget.transform.localPosition = localPosition;
                }
            }
            else if (Life > 6000 && Life <= 7000)
            {
                if (buildingLevel != 7)
                {
                    Destroy(CampModel);
                    modelTransform = (Transform)Instantiate(Building[7], transform.position, transform.rotation);
                    modelTransform.gameObject.tag = tagName;
                    CampModel = GameObject.FindWithTag(tagName);
                    if (buildingLevel > 7)
                    {
                        sound.clip = clip[0];
                        sound.Play();
                    }
                    else
                    {
                        sound.clip = clip[1];
                        sound.Play();
                    }
                    buildingLevel = 7;
                    CampCollider.size = new Vector3(3f, 3f, 2f);
                    CampCollider.center = new Vector3(0.5f, 0f, 0f);
                    CampTarget.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
                    Vector3 localPosition = CampTarget.transform.localPosition;
                    localPosition.x = 0.5f;
                    CampTarget.transform.localPosition = localPosition;
                }
            }
            else if (Life > 5000 && Life <= 6000)
            {
                if (buildingLevel != 6)
                {
                    Destroy(CampModel);
                    modelTransform = (Transform)Instantiate(Building[6], transform.position, transform.rotation);
                    modelTransform.gameObject.tag = tagName;
                    CampModel = GameObject.FindWithTag(tagName);
                    if (buildingLevel > 6)
                    {
                        sound.clip = clip[0];
                        sound.Play();
                    }
                    else
                    {
                        sound.clip = clip[1];
                        sound.Play();
                    }
                    buildingLevel = 6;
                    CampCollider.size = new Vector3(3f, 3f, 2f);
                    CampCollider.center = new Vector3(0.5f, 0f, 0f);
                    // Levels 4 to 6 use the 0.3 target marker at x 0.
                    CampTarget.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                    Vector3 localPosition = CampTarget.transform.localPosition;
                    localPosition.x = 0;
                    CampTarget.transform.localPosition = localPosition;
                }
            }
            else if (Life > 4000 && Life <= 5000)
            {
                if (buildingLevel != 5)
                {
                    Destroy(CampModel);
                    modelTransform = (Transform)Instantiate(Building[5], transform.position, transform.rotation);
                    modelTransform.gameObject.tag = tagName;
                    CampModel = GameObject.FindWithTag(tagName);
                    if (buildingLevel > 5)
                    {
                        sound.clip = clip[0];
                        sound.Play();
                    }
                    else
                    {
                        sound.clip = clip[1];
                        sound.Play();
                    }
                    buildingLevel = 5;
                    CampCollider.size = new Vector3(3f, 3f, 2f);
                    CampCollider.center = new Vector3(0.5f, 0f, 0f);
                    CampTarget.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                    Vector3 localPosition = CampTarget.transform.localPosition;
                    localPosition.x = 0;
                    CampTarget.transform.localPosition = localPosition;
                }
            }
            else if (Life > 3000 && Life <= 4000)
            {
                if (buildingLevel != 4)
                {
                    Destroy(CampModel);
                    modelTransform = (Transform)Instantiate(Building[4], transform.position, transform.rotation);
                    modelTransform.gameObject.tag = tagName;
                    CampModel = GameObject.FindWithTag(tagName);
                    if (buildingLevel > 4)
                    {
                        sound.clip = clip[0];
                        sound.Play();
                    }
                    else
                    {
                        sound.clip = clip[1];
                        sound.Play();
                    }
                    buildingLevel = 4;
                    CampCollider.size = new Vector3(3f, 3f, 2f);
                    CampCollider.center = new Vector3(0.5f, 0f, 0f);
                    CampTarget.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                    Vector3 localPosition = CampTarget.transform.localPosition;
                    localPosition.x = 0;
                    CampTarget.transform.localPosition = localPosition;
                }
            }
            else if (Life > 2000 && Life <= 3000)
            {
                if (buildingLevel != 3)
                {
                    Destroy(CampModel);
                    modelTransform = (Transform)Instantiate(Building[3], transform.position, transform.rotation);
                    modelTransform.gameObject.tag = tagName;
                    CampModel = GameObject.FindWithTag(tagName);
                    if (buildingLevel > 3)
                    {
                        sound.clip = clip[0];
                        sound.Play();
                    }
                    else
                    {
                        sound.clip = clip[1];
                        sound.Play();
                    }
                    buildingLevel = 3;
                    // Levels 1 to 3 use the 2×2×2 collider at the centre and the 0.25 marker at x
                    // 0, matching the collapsed camp.
                    CampCollider.size = new Vector3(2f, 2f, 2f);
                    CampCollider.center = new Vector3(0f, 0f, 0f);
                    CampTarget.transform.localScale = new Vector3(0.25f, 0.25f, 0.25f);
                    Vector3 localPosition = CampTarget.transform.localPosition;
                    localPosition.x = 0;
                    CampTarget.transform.localPosition = localPosition;
                }
            }
            else if (Life > 1000 && Life <= 2000)
            {
                if (buildingLevel != 2)
                {
                    Destroy(modelTransform.gameObject);
                    modelTransform = (Transform)Instantiate(Building[2], transform.position, transform.rotation);
                    modelTransform.gameObject.tag = tagName;
                    CampModel = GameObject.FindWithTag(tagName);
                    if (buildingLevel > 2)
                    {
                        sound.clip = clip[0];
                        sound.Play();
                    }
                    else
                    {
                        sound.clip = clip[1];
                        sound.Play();
                    }
                    buildingLevel = 2;
                    CampCollider.size = new Vector3(2f, 2f, 2f);
                    CampCollider.center = new Vector3(0f, 0f, 0f);
                    CampTarget.transform.localScale = new Vector3(0.25f, 0.25f, 0.25f);
                    Vector3 localPosition = CampTarget.transform.localPosition;
                    localPosition.x = 0;
                    CampTarget.transform.localPosition = localPosition;
                }
            }
            else if ((Life > 0) && (Life <= 1000) && (buildingLevel != 1))
            {
                // The level check sits in the branch condition here. After a collapse,
                // buildingLevel is 0, so any Life from 1 to 1000 rebuilds the level 1 model and
                // plays clip[1], because 0 is not above 1.
                Destroy(modelTransform.gameObject);
                modelTransform = (Transform)Instantiate(Building[1], transform.position, transform.rotation);
                modelTransform.gameObject.tag = tagName;
                CampModel = GameObject.FindWithTag(tagName);
                if (buildingLevel > 1)
                {
                    sound.clip = clip[0];
                    sound.Play();
                }
                else
                {
                    sound.clip = clip[1];
                    sound.Play();
                }
                buildingLevel = 1;
                CampCollider.size = new Vector3(2f, 2f, 2f);
                CampCollider.center = new Vector3(0f, 0f, 0f);
                CampTarget.transform.localScale = new Vector3(0.25f, 0.25f, 0.25f);
                Vector3 localPosition = CampTarget.transform.localPosition;
                localPosition.x = 0;
                CampTarget.transform.localPosition = localPosition;
            }
        }
    }

    /// <summary>
    /// Applies Life changes from objects entering the camp's trigger; Update reacts to the new
    /// value on its next frame.
    /// </summary>
    public void OnTriggerEnter(Collider hit)
    {
        // While the camp is tagged BarrierCamp, ogre melee and arrow hits pass through untouched:
        // they do no damage, and the projectile is not destroyed.
        if (gameObject.tag != "BarrierCamp")
        {
            if (hit.tag == "OrgeATK")
            {
                // Damage applies only while Life is positive, but a hit can push it below zero:
                // 150 minus 200 leaves -50, which Update treats as collapse and LateUpdate draws
                // as an empty bar.
                if (Life > 0)
                {
                    Life -= 200;
                }
                // The attack object is removed whether or not it did damage, so a collapsed camp
                // still absorbs hits.
                Destroy(hit.gameObject);
            }
            if (hit.tag == "OrgeArrowATK")
            {
                if (Life > 0)
                {
                    Life -= 100;
                }
                Destroy(hit.gameObject);
            }
        }
        // This ignores the barrier and subtracts 10,000,000, which takes any Life up to that
        // amount to zero or below, so the camp collapses on the next Update. The entering object
        // is left in place.
        if (hit.tag == "apocalypes")
        {
            Life -= 10000000;
        }
        if (hit.tag == "People")
        {
            // With stopRespawn set, the People object still vanishes but adds nothing.
            if (!SystemLib.stopRespawn)
            {
                Life += gainLife;
            }
            Destroy(hit.gameObject);
        }
    }
}
