/*
 * Keeps the hero's run stats (HP, combo level, soul, fever), loads per-hero values from
 * PlayerPrefs and pushes every change to GameUIController. LogicInfoInit maps the role type to an
 * ID that serves both as the PlayerPrefs key prefix and the prefab name. InitRoleModel then swaps
 * in that hero's model and hands its renderers and animation to SpeedManager and RoleControl.
 * Monsters call AddFever on kills, BeAttack takes HP and starts death at zero, and GetAttackAnim
 * picks the next combo clip. Tutorial mode forces the ROLE1 hero, stats and sounds.
 */
using UnityEngine;

public class RoleLogic : MonoBehaviour {
    public string m_ID = "ROLE1";
    private int m_HP;
    /// <summary>
    /// Number of combo steps the hero may chain; GetAttackAnim compares the combo level against it.
    /// </summary>
    private int m_Attack;
    /// <summary>
    /// Passed to Common.FeverNum to set how much fever each kill adds.
    /// </summary>
    private int m_Soul;
    private int m_Money;
    private int m_Fever;
    public float m_fLastAttackTime;
    private AttackLevel m_attackLevel;
    /// <summary>
    /// Item timers advance only on unpaused frames and are all ended on init and on death.
    /// </summary>
    ItemManager m_ItemManager = new ItemManager();

    public RoleType m_RoleType = RoleType.MAN_HERO;
    /// <summary>
    /// Role type of the model currently loaded; InitRoleModel compares it with m_RoleType to decide
    /// whether to rebuild.
    /// </summary>
    private RoleType m_PreRoleType;
    public Transform m_ModelRoot;
    public GameObject m_CurrentModel;
    public Renderer[] m_CurrentRenderer;
    public GameObject m_CurrentLaserEffect;
    public Transform m_CurrentRolePosTransform;
    /// <summary>
    /// Its killing flags are read every frame by MonsterControl to decide melee and wave kills.
    /// </summary>
    public RoleAnimEvent m_CurrentAnimEvent;

    public static RoleLogic m_pIns = null;

    void Awake()
    {
        // Whichever instance wakes last becomes the one other scripts reach through m_pIns.
        m_pIns = this;
    }

    void Start()
    {
        LogicInfoInit();
    }

    void Update()
    {
        if (GameUIController.m_pIns.m_PauseGame)
        {
            return;
        }
        m_ItemManager.Update();
    }

    /// <summary>
    /// A role type not listed keeps the previous m_ID. Each stat falls back to Common.ProfileOne
    /// when nothing is saved under its key, and fever restarts at the minimum on every call.
    /// </summary>
    public void LogicInfoInit()
    {
        switch (m_RoleType)
        {
            case RoleType.MAN_HERO:
                m_ID = "ROLE1";
                break;
            case RoleType.GIRL_HERO:
                m_ID = "ROLE2";
                break;
            case RoleType.GIRL_DANCER:
                m_ID = "ROLE3";
                break;
            case RoleType.MAN_MAGICIAN:
                m_ID = "ROLE4";
                break;
            case RoleType.DEMON_HERO:
                m_ID = "ROLE5";
                break;
            case RoleType.ROBOT_HERO:
                m_ID = "ROLE6";
                break;
        }
        // Keys are the hero ID followed by a per-stat suffix, so each hero keeps its own saved
        // stats.
        string hpID = m_ID + Common.HPID;
        m_HP = PlayerPrefs.GetInt(hpID, Common.ProfileOne);
        GameUIController.m_pIns.UpdateHPDisplay(m_HP);
        GameUIController.m_pIns.UpdateHPShopDisplay(m_HP);

        string attackID = m_ID + Common.ATTACKID;
        m_Attack = PlayerPrefs.GetInt(attackID, Common.ProfileOne);
        GameUIController.m_pIns.UpdateAttackDisplay(m_Attack);

        string soulID = m_ID + Common.SOULID;
        m_Soul = PlayerPrefs.GetInt(soulID, Common.ProfileOne);
        GameUIController.m_pIns.UpdateSoulDisplay(m_Soul);
        m_Fever = Common.MIN_FEVER;
        UpdateFeverDisplay();
        InitRoleModel();
        m_ItemManager.EndAllItem();
    }

    /// <summary>
    /// Rebuilds only when the role type changed or the tutorial is on. The old model is destroyed
    /// outside the tutorial when the type changed, and in the tutorial unless the loaded model is
    /// already MAN_HERO.
    /// </summary>
    public void InitRoleModel()
    {
        if (m_PreRoleType != m_RoleType || TutorialManager.m_pIns.m_Enable)
        {
            if ((TutorialManager.m_pIns.m_Enable && m_CurrentModel != null && m_PreRoleType != RoleType.MAN_HERO)
                || (m_PreRoleType != m_RoleType && !TutorialManager.m_pIns.m_Enable && m_CurrentModel != null))
            {
                Destroy(m_CurrentModel);
                m_CurrentModel = null;
                m_CurrentRenderer = null;
                m_CurrentAnimEvent = null;
                m_CurrentLaserEffect = null;
                // Freeing assets and forcing a collection right after the destroy releases the old
                // hero's memory before the new prefab loads.
                Resources.UnloadUnusedAssets();
                System.GC.Collect();
            }
            // In the tutorial the loaded model is recorded as MAN_HERO and the ROLE1 prefab is
            // loaded, whatever m_RoleType says.
            if (TutorialManager.m_pIns.m_Enable)
            {
                m_PreRoleType = RoleType.MAN_HERO;
                m_ID = "ROLE1";
            }
            else
            {
                m_PreRoleType = m_RoleType;
            }

            
            if (m_CurrentModel == null)
            {
                // The prefab path is "Prefabs/Hero/" plus the ID, for example "Prefabs/Hero/ROLE3"
                // for GIRL_DANCER.
                m_CurrentModel = (GameObject)Instantiate(Resources.Load("Prefabs/Hero/" + m_ID, typeof(GameObject)));
                RoleAnimEvent m_animEvent = m_CurrentModel.GetComponent<RoleAnimEvent>();
                // The renderer list is copied into a new array before being shared with
                // SpeedManager.
                m_CurrentRenderer = new Renderer[m_animEvent.m_HeroRenderers.Length];
                for (int i = 0; i < m_animEvent.m_HeroRenderers.Length; i++)
                {
                    m_CurrentRenderer[i] = m_animEvent.m_HeroRenderers[i];
                }
                SpeedManager.m_pIns.SetRenderer(m_CurrentRenderer);
                m_CurrentAnimEvent = m_animEvent.m_RoleAnimEvent;
                m_CurrentLaserEffect = m_animEvent.m_LaserEffect;
                m_CurrentRolePosTransform = m_animEvent.m_RolePosObj;

                // RoleControl must receive the new model's animation and refresh it, or it would
                // keep driving the destroyed model.
                RoleControl.m_pIns.m_animation = m_animEvent.animation;
                RoleControl.m_pIns.RefreshAnimation();

                m_CurrentModel.transform.parent = m_ModelRoot;
                m_CurrentModel.transform.localPosition = new Vector3(0, 0, 0);
            }
        }
        // Rotations are reset on every call, including when the existing model is kept.
        m_ModelRoot.transform.localRotation = Quaternion.identity;
        m_CurrentModel.transform.localRotation = Quaternion.identity;
    }

    public void ChangeHero(RoleType kRoleType)
    {
        m_RoleType = kRoleType;
        LogicInfoInit();
    }

    /// <summary>
    /// Sets fixed tutorial stats (3 HP, 3 attack steps, soul 1) without reading PlayerPrefs, then
    /// rebuilds the model and re-initialises the weapon trail when one exists.
    /// </summary>
    public void ChangeTutorialHero()
    {
        m_ID = "ROLE1";
        m_HP = 3;
        GameUIController.m_pIns.UpdateHPDisplay(m_HP);
        GameUIController.m_pIns.UpdateHPShopDisplay(m_HP);
        m_Attack = 3;
        GameUIController.m_pIns.UpdateAttackDisplay(m_Attack);

        m_Soul = 1;
        GameUIController.m_pIns.UpdateSoulDisplay(m_Soul);
        m_Fever = Common.MIN_FEVER;
        UpdateFeverDisplay();
        InitRoleModel();

        if (WeaponTrailControl.m_pIns != null)
        {
            WeaponTrailControl.m_pIns.InitWeaponTrail();
        }
    }

    /// <summary>
    /// Plays a cheer with a 34% chance: Range(0, 100) yields 0 to 99 and only 66 to 99 pass.
    /// Reseeding the shared Random state from level time means the same moment always gives the
    /// same roll. The cheer can play even while dashing, but a dash adds no fever.
    /// </summary>
    public void AddFever()
    {
        Random.seed = (int)(Time.timeSinceLevelLoad * 1468f);
        int randomValue = Random.Range(0, 100);
        if (randomValue > 65)
        {
            Random.seed = (int)(Time.timeSinceLevelLoad * 643f);

            int num = Random.Range(0, 3);
            Debug.Log("play which Random:" + num);
            switch (num)
            {
                case 0:
                    PlayHeroSound("Cheer1");
                    break;
                case 1:
                    PlayHeroSound("Cheer2");
                    break;
                case 2:
                    PlayHeroSound("Cheer3");
                    break;
            }
        }
        if (RoleControl.m_pIns.m_bDash)
        {
            return;
        }
        // The double-soul buff doubles the gain, and the total is capped at Common.MAX_FEVER.
        if (GameUIController.m_pIns.m_BuffDoubleSoul)
        {
            m_Fever += (2 * Common.FeverNum(m_Soul));
        }
        else
        {
            m_Fever += Common.FeverNum(m_Soul);
        }

        if (m_Fever >= Common.MAX_FEVER)
        {
            m_Fever = Common.MAX_FEVER;
        }

        UpdateFeverDisplay();
    }

    private void UpdateFeverDisplay()
    {
        // Fever stays between the minimum and maximum, so the ratio is at most 1; fever at half of
        // Common.MAX_FEVER gives 0.5.
        float ratio = (float)m_Fever / (float)Common.MAX_FEVER;
        GameUIController.m_pIns.UpdateFeverRatio(ratio);
    }

    /// <summary>
    /// Out-of-range values are clamped to the minimum or maximum before display.
    /// </summary>
    public void SetFeverValue(int num)
    {
        m_Fever = num;
        if (m_Fever < Common.MIN_FEVER)
        {
            m_Fever = Common.MIN_FEVER;
        }
        else if (m_Fever > Common.MAX_FEVER)
        {
            m_Fever = Common.MAX_FEVER;
        }
        UpdateFeverDisplay();
    }

    /// <summary>
    /// Each hit takes one HP. At zero or below the camera shakes and RoleControl starts the death,
    /// otherwise the hurt sound plays; the HP display updates in both cases.
    /// </summary>
    public void BeAttack(DEATH_TYPE inDeathType)
    {
        m_HP--;
        if (m_HP <= 0)
        {
            Debug.LogWarning("BeKilled  " + Time.time);
            CameraFocus.m_pIns.StartShake();
            RoleControl.m_pIns.enterDeath(inDeathType);
        }
        else
        {
            PlayHeroSound("BeAttack");
        }
        GameUIController.m_pIns.UpdateHPDisplay(m_HP);
    }

    /// <summary>
    /// Ending all items on death stops any running item effects.
    /// </summary>
    public void EnterDeath()
    {
        PlayHeroSound("Death");
        m_ItemManager.EndAllItem();
    }

    /// <summary>
    /// Swings within 1.5 s of the last one advance the combo: None gives attack1, One gives attack2
    /// if m_Attack &gt; 1, Two gives attack3 if m_Attack &gt; 2. A slower swing restarts at
    /// attack1.
    /// </summary>
    public string GetAttackAnim()
    {
        string anim = "attack";
        // last attack time 1.5 s ago?
        if (m_fLastAttackTime + 1.5f > Time.time)
        {
            // last attack Slash
            if (m_attackLevel == AttackLevel.Level_None)
            {
                SoundController.m_pIns.PlaySoundByName("Swing1");
                anim = "attack" + 1;
                m_attackLevel = AttackLevel.Level_One;
            }
            else if (m_attackLevel == AttackLevel.Level_One && m_Attack > 1)
            {
                SoundController.m_pIns.PlaySoundByName("Swing2");
                anim = "attack" + 2;
                m_attackLevel = AttackLevel.Level_Two;

            }
            else if (m_attackLevel == AttackLevel.Level_Two && m_Attack > 2)
            {
                SoundController.m_pIns.PlaySoundByName("Swing3");
                anim = "attack" + 3;
                m_attackLevel = AttackLevel.Level_None;
            }
            else
            {
                // When the next step is not allowed, the chain resets and "attack1" is returned
                // without a swing sound and without updating m_fLastAttackTime.
                m_attackLevel = AttackLevel.Level_None;
                return anim + 1;
            }
        }
        else
        {
            SoundController.m_pIns.PlaySoundByName("Swing1");
            anim = "attack" + 1;
            m_attackLevel = AttackLevel.Level_One;
        }
        // Once the level's integer value equals m_Attack the chain resets to Level_None.
        if ((int)m_attackLevel == m_Attack)
        {
            m_attackLevel = AttackLevel.Level_None;
        }
        // Recording the time here is what lets the next swing within 1.5 s continue the chain.
        m_fLastAttackTime = Time.time;
        return anim;

    }

    // Item
    public void AddItem(Item_Type type)
    {
        m_ItemManager.AddItem(type);
    }

    /// <summary>
    /// The laser effect is visible exactly while coin absorbing is on.
    /// </summary>
    public void SetEnableSorbCoin(bool able)
    {
        m_CurrentLaserEffect.renderer.enabled = able;
        m_ItemManager.m_bSorbCoin = able;
    }

    public bool BeSorbCoin()
    {
        return m_ItemManager.m_bSorbCoin;
    }

    public bool BeCanCreateItem(int roadID)
    {
        return m_ItemManager.BeCanCreateItem(roadID);
    }

    public Renderer[] GetCurrentHeroRenderer()
    {
        return m_CurrentRenderer;
    }
    

    /// <summary>
    /// Builds the clip name from a per-hero prefix, for example "Cheer1" for GIRL_DANCER plays
    /// "Dancer_Cheer1"; unknown types use "Hero1_".
    /// </summary>
    public void PlayHeroSound(string soundName)
    {
        string heroPreName = string.Empty;
        switch (m_RoleType)
        {
            case RoleType.MAN_HERO:
                heroPreName = "Hero1_";
                break;
            case RoleType.GIRL_HERO:
                heroPreName = "Hero2_";
                break;
            case RoleType.GIRL_DANCER:
                heroPreName = "Dancer_";
                break;
            case RoleType.MAN_MAGICIAN:
                heroPreName = "Magician_";
                break;
            case RoleType.DEMON_HERO:
                heroPreName = "Demon_";
                break;
            case RoleType.ROBOT_HERO:
                heroPreName = "Robot_";
                break;
            default:
                heroPreName = "Hero1_";
                break;
        }
        // The tutorial always uses the ROLE1 hero's sounds, matching the model InitRoleModel
        // loads.
        if (TutorialManager.m_pIns.m_Enable)
        {
            heroPreName = "Hero1_";
        }
        SoundController.m_pIns.PlaySoundByName(heroPreName + soundName);
    }
}
