/*
 * Runs the in-game tutorial stages as scripted coroutines. StartTutorial sets up music, the guide
 * visuals and the game state, then starts one stage coroutine chosen by the stage index. Each
 * stage alternates dialogue popups, highlighted HUD elements and practice rounds, in which pooled
 * tutorial apples are spawned at screen-relative positions and the stage waits until every one of
 * them is gone. During a round, PlayFingerAnim starts a coroutine that animates thumb sprites and
 * touch markers, while DrawDottedLine bends the shared Path spline from the sound ball through
 * those markers, lays dots along it, and is redrawn from FixedUpdate. OnFingerAnim blocks a second
 * guide from starting while one runs, and OnExitAnimCoroutine lets a stage cancel the running
 * guide. The three stages started by StartTutorial finish through ClearTutorial, which stops the
 * music and reports a finished game.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Mng_Tutorial : MonoBehaviour
{
    /// <summary>
    /// Spline reused as the guide curve: DrawDottedLine rewrites its three control points each
    /// draw. The same component is also passed to Mng_Controller.Fire in the scripted shots.
    /// </summary>
    public BezierSplineComponent Path;
    /// <summary>
    /// Walks Path by distance to place each guide dot. It is created once in CreateDottedLine and
    /// rewound to offset 0 at the start of every draw.
    /// </summary>
    private BaseSpline.SplineIterator Path_Iterator;

    /// <summary>
    /// Shared blocking overlay. SetBlockToObject parents it to whatever is being highlighted and
    /// activates it. Stages and emphasis coroutines watch its active state to know when to move on.
    /// </summary>
    public GameObject Emphasis_Block;
    public EmphasisObject Emphasis_Health;
    public EmphasisObject Emphasis_Shield;
    public EmphasisObject Emphasis_PrgWave;
    public EmphasisObject Emphasis_PowerShot;

    /// <summary>
    /// Hand animation shown only while a stage waits for the device to be shaken.
    /// </summary>
    public SkeletonAnimation GO_ShakeHand;
    /// <summary>
    /// Marker placed at the target end of the guide in the rock-point rounds. It is hidden again
    /// once each round is won.
    /// </summary>
    public GameObject GO_RockPoint;

    /// <summary>
    /// Parent of the guide dots. Its active state also gates FixedUpdate's redraw.
    /// </summary>
    public GameObject DottedLineParent;
    /// <summary>
    /// One sprite per dot, sized by MaxCountOfDots. SetDotColor and DrawDottedLine index it up to
    /// that count, so CreateDottedLine must run before either of them.
    /// </summary>
    private PackedSprite[] PS_DottedLine;
    private int MaxCountOfDots;
    /// <summary>
    /// Path distance of the first dot step. Both this and MaxCountOfDots are copied from
    /// Mng_Controller so the guide matches the real controller's spacing.
    /// </summary>
    private float IntervalOfDottedLine;
    private float MaxLength;

    /// <summary>
    /// Seconds the guide has been holding. It is advanced only by the finger coroutines and reset
    /// by PlayFingerAnim. Divided by FullPowerTime, it gives TouchRate.
    /// </summary>
    private float TouchTime = 0f;
    /// <summary>
    /// Chooses which thumb skin each hand uses. When true, the first hand plays the "thumb_L"
    /// animations and the second hand plays "thumb_R"; when false, the two are swapped.
    /// </summary>
    private bool IsFirstFingerLeft = false;

    /// <summary>
    /// Hold time the guide pretends to charge for. Zero selects tap animations and leaves the dots
    /// in their normal colour. A positive value lets TouchRate grow and the colour state climb.
    /// </summary>
    private float FullPowerTime = 0f;
    /// <summary>
    /// Charge colour state shown by the guide: 0 at the start of every guide run, then raised by
    /// DrawDottedLine. It is used directly as the frame index for the touch marker animations.
    /// </summary>
    public int LastFullPowerState;
    /// <summary>
    /// TouchTime / FullPowerTime, clamped to 1. It is also passed to ShakeSoundBall.
    /// </summary>
    public float TouchRate;

    public Transform Tf_ControllerGuideLeft;
    public Transform Tf_ControllerGuideRight;

    public SkeletonAnimation animFingerLeft;
    public SkeletonAnimation animFingerRight;

    /// <summary>
    /// Pool of every tutorial apple ever created. Each entry is named after its prefab index, and
    /// entries are reused once their GameObject is inactive.
    /// </summary>
    public List<Enemies_AppleTutorial> listPooledEnemy = new List<Enemies_AppleTutorial>();
    public Enemies_AppleTutorial[] Pf_AppleTutorial;
    /// <summary>
    /// Apples of the current round. The stage loops treat the round as cleared when none of these
    /// is active in the hierarchy.
    /// </summary>
    private List<Enemies_AppleTutorial> listEnemies = new List<Enemies_AppleTutorial>();

    public GameObject GO_ItemBomb;

    public GameObject GO_Progress;

    private AudioSource AS_BGM;

    /// <summary>
    /// Animated rings drawn where the guide touches. The "In" sprites are moved, and the "Out"
    /// sprites copy their position. Whether SecondIn is active decides whether the spline runs
    /// through one touch point or two.
    /// </summary>
    public PackedSprite PS_TouchFirstIn;
    public PackedSprite PS_TouchFirstOut;
    public PackedSprite PS_TouchSecondIn;
    public PackedSprite PS_TouchSecondOut;

    /// <summary>
    /// Start and end points for the fixed-path guide, in GetScreenPos coordinates. When a start
    /// equals its end, that marker stays put.
    /// </summary>
    private Vector3 FirstFinger_StartingPos;
    private Vector3 FirstFinger_EndingPos;
    private Vector3 SecondFinger_StartingPos;
    private Vector3 SecondFinger_EndingPos;
    /// <summary>
    /// Number of guide touches: 0 after ResetDottedLine, 1 after SetFinger(0), 2 after
    /// SetFinger(1). Index 0 never lowers it from 2, so the two SetFinger calls can come in either
    /// order.
    /// </summary>
    private int FingerCount = 0;

    /// <summary>
    /// True from PlayFingerAnim until one second after the guide coroutine ends. Stage loops
    /// restart the guide whenever it is false, which makes the guide repeat while a round is
    /// unsolved.
    /// </summary>
    private bool OnFingerAnim = false;
    /// <summary>
    /// Cancel request for the running guide coroutine. Every wait loop in those coroutines checks
    /// it. The coroutines clear it, together with OnFingerAnim, when they finish.
    /// </summary>
    private bool OnExitAnimCoroutine = false;
    /// <summary>
    /// Set by the last SetFinger overload called. True picks the transform-following coroutine;
    /// false picks the timed fixed-path one.
    /// </summary>
    private bool OnFollow = false;
    private Transform Tf_TargetFirst;
    private Transform Tf_TargetSecond;

    /// <summary>
    /// Far off-screen parking spot for hidden dots (y 10000).
    /// </summary>
    private Vector3 HidePosDots;

    /// <summary>
    /// Single cached dialogue popup created on first use by GetPopupDialogue.
    /// </summary>
    private Popup_Dialogue popup;
    private Popup_TutoTip popupTutoTip;
    #region Score Seed. Saver
    /// <summary>
    /// Snapshot of Mng_Score values taken by SaveScoreSeed at the start of each practice phase, and
    /// written back by LoadScoreSeed.
    /// </summary>
    public float defaultSeed;
    public float DestroyScore;
    public float ComboScore;
    public float ShakerScore;
    public float DangerScore;
    public float EtcScore;
    #endregion

    /// <summary>
    /// Prepares shared state for every stage, then starts the matching stage coroutine. The
    /// explanation panels are hidden first so that StartEmphasisObject can show them later. The
    /// guide dots are built before any coroutine runs, because the stage coroutines call
    /// SetDotColor and ResetDottedLine on them right away.
    /// </summary>
    public void StartTutorial(int StageIndex)
    {
        this.Emphasis_Health.HideExplanation();
        this.Emphasis_PrgWave.HideExplanation();
        this.Emphasis_Shield.HideExplanation();

        // Looping background track on a component added at runtime. It plays only if music is
        // enabled in Setting, and ClearTutorial stops it.
        AS_BGM             = base.gameObject.AddComponent("AudioSource") as AudioSource;
        AS_BGM.clip        = Resources.Load("Sounds/40_Play/BGM/tutorial_bgm", typeof(AudioClip)) as AudioClip;
        AS_BGM.panLevel    = 0;
        AS_BGM.loop        = true;
        AS_BGM.volume      = 0.5f;
        AS_BGM.playOnAwake = false;
        if (Setting.isBGM) AS_BGM.Play();

        GO_ItemBomb.SetActive(false);

        Emphasis_Block.SetActive(false);

        this.animFingerLeft.gameObject.SetActive(false);
        this.animFingerRight.gameObject.SetActive(false);

        this.GO_ShakeHand.gameObject.SetActive(false);

        this.GO_RockPoint.SetActive(false);

        // Builds the dot sprites and measures the path. ResetDottedLine then hides the dots, the
        // touch markers and the finger count before any guide is shown.
        this.CreateDottedLine();
        this.ResetDottedLine();

        // Puts the game into play with normal time rate and enables input. Each stage then turns
        // input off again while its dialogue runs.
        GameManager.gameState = GameState.Play;
        Mng_Timer.TimeRate    = 1f;
        Mng_Timer.StartTimer();
        SetController(true);

        BookManager.AddObjectToCollection("Enemies", (int)BookEnemies.MissionApple);
        BookManager.AddObjectToCollection("Enemies", (int)BookEnemies.MissionGrape);
        BookManager.AddObjectToCollection("Enemies", (int)BookEnemies.MissionPear);

        // Stage indices 0, 2 and 4 select the three tutorial stages. Any other value still
        // performs the setup above, but no stage coroutine starts.
        switch (StageIndex)
        {
            case 0:
                StartCoroutine(Tutorial0InCoroutine());
                break;
            case 2:
                StartCoroutine(Tutorial1InCoroutine());
                break;
            case 4:
                StartCoroutine(Tutorial2InCoroutine());
                break;
        }
    }


    /// <summary>
    /// Scripted demonstration stage: three groups of three enemies are spawned, the guide follows
    /// two of them, and a full-power shot is fired by code instead of by the player. After dialogue
    /// it reloads the current level rather than calling ClearTutorial.
    /// </summary>
    IEnumerator Tutorial00InCoroutine()
    {
        this.SetFingerAlpha(1f);
        this.SetDotColor(new Color(1f,1f,1f,1f));

        SetController(false);

        // Caps the charge level at 2 for the forced shots below, which set LevelFullPower to the
        // same value.
        Mng_Controller.instance.MaxLevelFullPower = 2;

        SaveScoreSeed();

        List<Transform> listTmpEnemies = new List<Transform>();
        // Positions come from GetScreenPos. For example, on a 1280×720 screen, (0.8, 0.9) gives x
        // = 0.3 × 1280 = 384 and y = 0.4 × 720 = 288, relative to the screen centre.
        listTmpEnemies.Add(Spawner_Enemies.instance.spawnerApple.SpawnApple(
                                SpawnType.Normal,
                                this.GetScreenPos(0.8f, 0.9f),
                                0, 0, false, -1, false
                                ).transform);
        listTmpEnemies.Add(Spawner_Enemies.instance.spawnerApple.SpawnApple(
                SpawnType.Normal,
                this.GetScreenPos(0.7f, 0.6f),
                0, 0, false, -1, false
                ).transform);
        listTmpEnemies.Add(Spawner_Enemies.instance.spawnerApple.SpawnApple(
                SpawnType.Normal,
                this.GetScreenPos(0.2f, 0.6f),
                0, 0, false, -1, false
                ).transform);

        yield return new WaitForSeconds(0.5f);
        SATIController.instance.PlayAnim_AttackReady();
        Mng_Controller.instance.CreateSoundBall();

        this.ResetDottedLine();
        this.SetStartFinger(false);
        // Guide follows the third and first spawned enemies, so the markers track them if they
        // move. Index 1 is set first, which raises FingerCount to 2, and the later index 0 call
        // leaves it there.
        this.SetFinger(1, listTmpEnemies[2]);
        this.SetFinger(0, listTmpEnemies[0]);
        // Guide fakes a hold lasting the controller's full-power time, so the dots climb through
        // the colour states while the guide runs.
        this.PlayFingerAnim(2f, 2f, Mng_Controller.instance.GetFullPowerTime());

        yield return new WaitForSeconds(3f);

        // Shot fired by code with full charge and the Path spline. Setting OnExitAnimCoroutine
        // then stops the follow guide on its next fixed step.
        Mng_Controller.instance.IsPowerUpState = true;
        Mng_Controller.instance.TouchRate = 1f;
        Mng_Controller.instance.LevelFullPower = 2;
        Mng_Controller.instance.Fire(Path);

        this.OnExitAnimCoroutine = true;
        this.ResetDottedLine();

        // Waits for the wave counter to reach zero before the next group spawns. This check polls
        // once per fixed step.
        while(true)
        {
            if (Mng_Wave.CountOfEnemies <= 0) break;
            yield return new WaitForFixedUpdate();
        }

        yield return new WaitForSeconds(1f);

        List<Transform> listTmpEnemies_01 = new List<Transform>();
        listTmpEnemies_01.Add(Spawner_Enemies.instance.spawnerApple.SpawnApple(
                                SpawnType.Normal,
                                this.GetScreenPos(0.2f, 0.9f),
                                0, 0, false, -1, false
                                ).transform);
        listTmpEnemies_01.Add(Spawner_Enemies.instance.spawnerApple.SpawnApple(
                SpawnType.Normal,
                this.GetScreenPos(0.3f, 0.6f),
                0, 0, false, -1, false
                ).transform);
        listTmpEnemies_01.Add(Spawner_Enemies.instance.spawnerApple.SpawnApple(
                SpawnType.Normal,
                this.GetScreenPos(0.8f, 0.6f),
                0, 0, false, -1, false
                ).transform);

        yield return new WaitForSeconds(0.5f);
        SATIController.instance.PlayAnim_AttackReady();
        Mng_Controller.instance.CreateSoundBall();

        this.ResetDottedLine();
        this.SetStartFinger(true);
        this.SetFinger(1, listTmpEnemies_01[2]);
        this.SetFinger(0, listTmpEnemies_01[0]);
        this.PlayFingerAnim(2f, 2f, Mng_Controller.instance.GetFullPowerTime());

        yield return new WaitForSeconds(3f);

        Mng_Controller.instance.IsPowerUpState = true;
        Mng_Controller.instance.TouchRate = 1f;
        Mng_Controller.instance.LevelFullPower = 2;
        Mng_Controller.instance.Fire(Path);

        this.OnExitAnimCoroutine = true;
        this.ResetDottedLine();

        while(true)
        {
            if (Mng_Wave.CountOfEnemies <= 0) break;
            yield return new WaitForFixedUpdate();
        }

        yield return new WaitForSeconds(2f);

        // This dialogue is left when the popup deactivates itself, not through its Finished flag.
        Popup_Dialogue popupDialogue = this.GetPopupDialogue();

        if (popupDialogue != null)
        {
            popupDialogue.ShowBlock();
            popupDialogue.Renew(DialogueFace.DJ0, Localization.instance.Get("Tutorial_00_00"), -1, true);

            while (true)
            {
                if (!popupDialogue.gameObject.activeInHierarchy) break;

                yield return new WaitForFixedUpdate();
            }
        }

        yield return new WaitForSeconds(0.5f);


        List<Transform> listTmpEnemies_02 = new List<Transform>();
        // Same layout and scripted shot as the first apple group, but using watermelons from their
        // own spawner.
        listTmpEnemies_02.Add(Spawner_Enemies.instance.spawnerWatermelon.SpawnWatermelon(
                                SpawnType.Normal,
                                this.GetScreenPos(0.8f, 0.9f),
                                0, false, -1, false
                                ).transform);
        listTmpEnemies_02.Add(Spawner_Enemies.instance.spawnerWatermelon.SpawnWatermelon(
                SpawnType.Normal,
                this.GetScreenPos(0.7f, 0.6f),
                 0, false, -1, false
                ).transform);
        listTmpEnemies_02.Add(Spawner_Enemies.instance.spawnerWatermelon.SpawnWatermelon(
                SpawnType.Normal,
                this.GetScreenPos(0.2f, 0.6f),
                0, false, -1, false
                ).transform);

        yield return new WaitForSeconds(0.5f);
        SATIController.instance.PlayAnim_AttackReady();
        Mng_Controller.instance.CreateSoundBall();

        this.ResetDottedLine();
        this.SetStartFinger(false);
        this.SetFinger(1, listTmpEnemies_02[2]);
        this.SetFinger(0, listTmpEnemies_02[0]);
        this.PlayFingerAnim(2f, 2f, Mng_Controller.instance.GetFullPowerTime());

        yield return new WaitForSeconds(3f);

        Mng_Controller.instance.IsPowerUpState = true;
        Mng_Controller.instance.TouchRate = 1f;
        Mng_Controller.instance.LevelFullPower = 2;
        Mng_Controller.instance.Fire(Path);

        this.OnExitAnimCoroutine = true;
        this.ResetDottedLine();

        while(true)
        {
            if (Mng_Wave.CountOfEnemies <= 0) break;
            yield return new WaitForFixedUpdate();
        }

        yield return new WaitForSeconds(1f);
        SetController(false);

        popupDialogue = this.GetPopupDialogue();

        if (popupDialogue != null)
        {
            popupDialogue.ShowBlock();

            int DialogueIndex = 0;
            // Two-line dialogue. Each line waits for Finished and then a 0.1 s gap. Only the last
            // Renew passes true as its fourth argument.
            while (true)
            {
                switch (DialogueIndex)
                {
                    case 0:
                        popupDialogue.Renew(DialogueFace.DJ2, Localization.instance.Get(Mng_Text.CombineString("Tutorial_00_01")), -1, false);
                        break;
                    case 1:
                        popupDialogue.Renew(DialogueFace.DJ2, Localization.instance.Get(Mng_Text.CombineString("Tutorial_00_02")), -1, true);
                        break;
                }

                while (true)
                {
                    if (popupDialogue.Finished) break;

                    yield return new WaitForFixedUpdate();
                }
                yield return new WaitForSeconds(0.1f);

                DialogueIndex++;
                if (DialogueIndex >= 2) break;
            }
        }

        yield return new WaitForSeconds(1f);
        // Reloads the current scene instead of ending the game.
        Application.LoadLevel(Application.loadedLevel);
    }

    /// <summary>
    /// First player tutorial, for stage index 0. It runs an intro dialogue, highlights the health,
    /// shield and wave HUD, runs more dialogue, and then holds three practice rounds. Each round
    /// raises the allowed charge level (Normal, then TwiceOrYellow, then Big) and uses a different
    /// tutorial apple prefab. The goal popup shows the colour the player must reach in the last two
    /// rounds.
    /// </summary>
    IEnumerator Tutorial0InCoroutine()
    {
        this.SetFingerAlpha(1f);
        this.SetDotColor(new Color(1f,1f,1f,0.7f));

        SetController(false);

        Popup_Dialogue popupDialogue = this.GetPopupDialogue();

        if (popupDialogue != null)
        {
            popupDialogue.HideBlock();
            // Blocking overlay follows the popup while it talks, and RemoveBlockFromObject
            // releases it after the last line.
            SetBlockToObject(popupDialogue.gameObject);

            int DialogueIndex = 0;
            while (true)
            {
                switch (DialogueIndex)
                {
                    case 0:
                        popupDialogue.Renew(DialogueFace.DJ2, Localization.instance.Get(Mng_Text.CombineString("Tutorial_01_01")), -1, false);
                        break;
                    case 1:
                        popupDialogue.Renew(DialogueFace.DJ2, Localization.instance.Get(Mng_Text.CombineString("Tutorial_01_02")), -1, true);
                        break;
                }

                while (true)
                {
                    if (popupDialogue.Finished) break;

                    yield return new WaitForFixedUpdate();
                }
                yield return new WaitForSeconds(0.1f);
                // Detaches the overlay after every line but leaves it active.
                Emphasis_Block.transform.parent = null;

                DialogueIndex++;
                if (DialogueIndex >= 2) break;
            }
        }

        RemoveBlockFromObject();

        // Three highlights run concurrently, each attaching the shared block to its own target, so
        // the block ends up on the last one. The first highlight to finish deactivates the block,
        // which also ends the other two once their first second has passed.
        this.StartEmphasisObject(this.Emphasis_Health, 0.1f, 2f);
        this.StartEmphasisObject(this.Emphasis_Shield, 0.1f, 5f);
        this.StartEmphasisObject(this.Emphasis_PrgWave, 0.1f, 2f);

        yield return new WaitForSeconds(1f);

        // Waits at least one fixed step, then continues once the highlights have released the
        // block.
        while (true)
        {
            yield return new WaitForFixedUpdate();

            if (!this.Emphasis_Block.activeInHierarchy) break;
        }

        SetController(false);

        popupDialogue = this.GetPopupDialogue();

        if (popupDialogue != null)
        {
            popupDialogue.HideBlock();
            SetBlockToObject(popupDialogue.gameObject);

            int DialogueIndex = 0;
            while (true)
            {
                switch (DialogueIndex)
                {
                    case 0:
                        // Only these lines pass a third argument other than -1 to Renew.
                        popupDialogue.Renew(DialogueFace.DJ2, Localization.instance.Get(Mng_Text.CombineString("Tutorial_01_03")), 100, false);
                        break;
                    case 1:
                        popupDialogue.Renew(DialogueFace.DJ2, Localization.instance.Get(Mng_Text.CombineString("Tutorial_01_04")), 101, false);
                        break;
                    case 2:
                        popupDialogue.Renew(DialogueFace.DJ2, Localization.instance.Get(Mng_Text.CombineString("Tutorial_01_05")), -1, true);
                        break;
                }

                while (true)
                {
                    if (popupDialogue.Finished) break;

                    yield return new WaitForFixedUpdate();
                }
                yield return new WaitForSeconds(0.1f);
                Emphasis_Block.transform.parent = null;
                DialogueIndex++;
                if (DialogueIndex >= 3) break;
            }
        }

        RemoveBlockFromObject();

        yield return new WaitForSeconds(1f);

        // Round one: MaxLevelFullPower is Normal and the guide taps, because a FullPowerTime of 0
        // selects touch animations. The score is snapshotted before play.
        SetController(true);
        Mng_Controller.instance.MaxLevelFullPower = (int)FullPowerState.Normal;
        this.SaveScoreSeed();

        // Outer loop spawns the round. The inner loop restarts the guide whenever it is idle and
        // polls for the win condition.
        while(true)
        {
            Mng_Score.instance.ResetCombo();

            this.listEnemies.Clear();
            // Three apples of prefab 0 in a shallow arc across the middle of the screen.
            this.listEnemies.Add(this.SpawnApple(SpawnType.Normal, this.GetScreenPos(0.3f, 0.62f), 0, (int)BasicApple.Normal));
            this.listEnemies.Add(this.SpawnApple(SpawnType.Normal, this.GetScreenPos(0.5f, 0.64f), 0, (int)BasicApple.Normal));
            this.listEnemies.Add(this.SpawnApple(SpawnType.Normal, this.GetScreenPos(0.7f, 0.62f), 0, (int)BasicApple.Normal));
            int TargetValue = this.listEnemies.Count;

            bool Success = false;
            while(true)
            {
                if (this.OnFingerAnim == false)
                {
                    this.ResetDottedLine();
                    this.SetStartFinger(true);
                    // Start equals end for both touches, so the markers stay fixed, at x 0.175 and
                    // 0.825 of the width.
                    this.SetFinger(1, this.GetScreenPos(0.825f, 0.61f), this.GetScreenPos(0.825f, 0.61f));
                    this.SetFinger(0, this.GetScreenPos(0.175f, 0.61f), this.GetScreenPos(0.175f, 0.61f));
                    this.PlayFingerAnim(2f, 2f, 0f);
                }

                // Round counts as won only when no sound wave is in flight and every apple of the
                // round is inactive. While a wave travels, apples are not checked.
                if (Mng_Controller.CurrentSoundWaveCount <= 0)
                {
                    bool Escape = true;
                    for (int i = 0; i < listEnemies.Count; i++)
                    {
                        if (listEnemies[i].gameObject.activeInHierarchy == true)
                        {
                            Escape = false;
                            break;
                        }
                    }

                    if (Escape == true)
                    {
                        Success = true;
                        break;
                    }
                }

                yield return new WaitForFixedUpdate();
            }

            if (Success == true) break;
        }

        this.OnExitAnimCoroutine = true;
        this.ResetDottedLine();

        yield return new WaitForSeconds(1f);

        SetController(true);
        // Round two: the charge may reach TwiceOrYellow. The goal popup asks for the yellow charge
        // and is tinted to match.
        Mng_Controller.instance.MaxLevelFullPower = (int)FullPowerState.TwiceOrYellow;

        Popup_TutoFullPower TutoFullPopup = Instantiate(Resources.Load("Prefabs/40_Play/UI/Popup_TutoFullPower", typeof(Popup_TutoFullPower)) as Popup_TutoFullPower) as Popup_TutoFullPower;
        TutoFullPopup.RenewGoal(Localization.instance.Get("Tutorial_UI_Yellow_Charging"), new Color(1f, 0.878f, 0.055f, 1f));
        this.SaveScoreSeed();

        while(true)
        {
            Mng_Score.instance.ResetCombo();

            this.listEnemies.Clear();
            this.listEnemies.Add(this.SpawnApple(SpawnType.Normal, this.GetScreenPos(0.3f, 0.66f), 1, (int)BasicApple.Normal));
            this.listEnemies.Add(this.SpawnApple(SpawnType.Normal, this.GetScreenPos(0.5f, 0.62f), 1, (int)BasicApple.Normal));
            this.listEnemies.Add(this.SpawnApple(SpawnType.Normal, this.GetScreenPos(0.7f, 0.54f), 1, (int)BasicApple.Normal));
            int TargetValue = this.listEnemies.Count;

            bool Success = false;
            while(true)
            {
                if (this.OnFingerAnim == false)
                {
                    this.ResetDottedLine();
                    this.SetStartFinger(false);
                    this.SetFinger(0, this.GetScreenPos(0.7f, 0.54f), this.GetScreenPos(0.7f, 0.54f));
                    this.SetFinger(1, this.GetScreenPos(0.3f, 0.66f), this.GetScreenPos(0.3f, 0.66f));
                    // Guide holds for the controller's second-power time. With FullPowerTime equal
                    // to that, TouchRate reaches 1 exactly when yellow would be earned.
                    this.PlayFingerAnim(0.5f, 0.5f, Mng_Controller.instance.GetSecondPowerTime());
                }

                if (Mng_Controller.CurrentSoundWaveCount <= 0)
                {
                    bool Escape = true;
                    for (int i = 0; i < listEnemies.Count; i++)
                    {
                        if (listEnemies[i].gameObject.activeInHierarchy == true)
                        {
                            Escape = false;
                            break;
                        }
                    }

                    if (Escape == true)
                    {
                        Success = true;
                        break;
                    }
                }

                yield return new WaitForFixedUpdate();
            }

            if (Success == true) break;
        }

        this.OnExitAnimCoroutine = true;
        this.ResetDottedLine();

        yield return new WaitForSeconds(1f);

        // Round three allows the Big (red) charge, and the same popup's goal text and colour are
        // switched to red.
        Mng_Controller.instance.MaxLevelFullPower = (int)FullPowerState.Big;

        TutoFullPopup.RenewGoal(Localization.instance.Get("Tutorial_UI_Red_Charging"), new Color(1f, 0.372f, 0.16f, 1f));
        this.SaveScoreSeed();

        while(true)
        {
            Mng_Score.instance.ResetCombo();

            this.listEnemies.Clear();
            this.listEnemies.Add(this.SpawnApple(SpawnType.Normal, this.GetScreenPos(0.3f, 0.54f), 2, (int)BasicApple.Normal));
            this.listEnemies.Add(this.SpawnApple(SpawnType.Normal, this.GetScreenPos(0.5f, 0.62f), 2, (int)BasicApple.Normal));
            this.listEnemies.Add(this.SpawnApple(SpawnType.Normal, this.GetScreenPos(0.7f, 0.66f), 2, (int)BasicApple.Normal));
            int TargetValue = this.listEnemies.Count;

            bool Success = false;
            while(true)
            {
                if (this.OnFingerAnim == false)
                {
                    this.ResetDottedLine();
                    this.SetStartFinger(true);
                    this.SetFinger(0, this.GetScreenPos(0.3f, 0.54f), this.GetScreenPos(0.3f, 0.54f));
                    this.SetFinger(1, this.GetScreenPos(0.7f, 0.66f), this.GetScreenPos(0.7f, 0.66f));
                    // Holds for the full-power time, so TouchRate passes the second-power rate
                    // (yellow) and then 1 (red).
                    this.PlayFingerAnim(0.5f, 0.5f, Mng_Controller.instance.GetFullPowerTime());
                }

                if (Mng_Controller.CurrentSoundWaveCount <= 0)
                {
                    bool Escape = true;
                    for (int i = 0; i < listEnemies.Count; i++)
                    {
                        if (listEnemies[i].gameObject.activeInHierarchy == true)
                        {
                            Escape = false;
                            break;
                        }
                    }

                    if (Escape == true)
                    {
                        Success = true;
                        break;
                    }
                }

                yield return new WaitForFixedUpdate();
            }

            if (Success == true) break;
        }

        // Input is turned off and the guide cancelled before the final dialogue, then
        // ClearTutorial ends the stage.
        SetController(false);
        this.OnExitAnimCoroutine = true;
        this.ResetDottedLine();

        TutoFullPopup.gameObject.SetActive(false);

        yield return new WaitForSeconds(1f);

        SetController(false);

        popupDialogue = this.GetPopupDialogue();

        if (popupDialogue != null)
        {
            popupDialogue.ShowBlock();
            popupDialogue.Renew(DialogueFace.DJ2, Localization.instance.Get("Tutorial_01_06"), -1, true);

            while (true)
            {
                if (popupDialogue.Finished) break;

                yield return new WaitForFixedUpdate();
            }
            yield return new WaitForSeconds(0.1f);
        }

        yield return new WaitForSeconds(1f);
        ClearTutorial();
    }

    /// <summary>
    /// Second tutorial, for stage index 2. It runs two rounds of six apples, each with a rock-point
    /// marker as the guide's far end; the second round mirrors the first. Both rounds use prefab 2
    /// apples and a guide that fakes a 3 s hold.
    /// </summary>
    IEnumerator Tutorial1InCoroutine()
    {
        this.SetFingerAlpha(1f);
        this.SetDotColor(new Color(1f,1f,1f,0.7f));

        SetController(false);

        Popup_Dialogue popupDialogue = this.GetPopupDialogue();

        if (popupDialogue != null)
        {
            popupDialogue.HideBlock();
            SetBlockToObject(popupDialogue.gameObject);

            int DialogueIndex = 0;
            while (true)
            {
                switch (DialogueIndex)
                {
                    case 0:
                        popupDialogue.Renew(DialogueFace.DJ0, Localization.instance.Get("Tutorial_02_01"), -1, false);
                        break;
                    case 1:
                        popupDialogue.Renew(DialogueFace.DJ2, Localization.instance.Get("Tutorial_02_02"), 103, true);
                        break;
                }

                while (true)
                {
                    if (popupDialogue.Finished) break;

                    yield return new WaitForFixedUpdate();
                }
                yield return new WaitForSeconds(0.1f);
                Emphasis_Block.transform.parent = null;
                DialogueIndex++;
                if (DialogueIndex >= 2) break;
            }
        }

        this.RemoveBlockFromObject();

        yield return new WaitForSeconds(1f);

        Popup_TutoFullPower TutoFullPopup = Instantiate(Resources.Load("Prefabs/40_Play/UI/Popup_TutoFullPower", typeof(Popup_TutoFullPower)) as Popup_TutoFullPower) as Popup_TutoFullPower;
        // Goal popup for this stage, tinted with the same red as the full-charge round of the
        // first tutorial.
        TutoFullPopup.RenewGoal(Localization.instance.Get("Tutorial_UI_MiniSati_Effect"), new Color(1f, 0.372f, 0.16f, 1f));
        this.SaveScoreSeed();
        SetController(true);


        while(true)
        {
            Mng_Score.instance.ResetCombo();
            TutoFullPopup.gameObject.SetActive(true);
            // Rock point and guide end share the position (0.75, 0.68), which is above the
            // right-hand column of apples.
            this.GO_RockPoint.SetActive(true);
            this.GO_RockPoint.transform.position = this.GetScreenPos(0.75f, 0.68f);

            this.listEnemies.Clear();
            // Left group forms a diagonal; the right group is a vertical column under the rock
            // point.
            this.listEnemies.Add(this.SpawnApple(SpawnType.Normal, this.GetScreenPos(0.28f, 0.36f),  2, (int)BasicApple.Normal));
            this.listEnemies.Add(this.SpawnApple(SpawnType.Normal, this.GetScreenPos(0.34f, 0.47f), 2, (int)BasicApple.Normal));
            this.listEnemies.Add(this.SpawnApple(SpawnType.Normal, this.GetScreenPos(0.46f, 0.56f), 2, (int)BasicApple.Normal));

            this.listEnemies.Add(this.SpawnApple(SpawnType.Normal, this.GetScreenPos(0.75f, 0.36f), 2, (int)BasicApple.Normal));
            this.listEnemies.Add(this.SpawnApple(SpawnType.Normal, this.GetScreenPos(0.75f, 0.47f), 2, (int)BasicApple.Normal));
            this.listEnemies.Add(this.SpawnApple(SpawnType.Normal, this.GetScreenPos(0.75f, 0.56f), 2, (int)BasicApple.Normal));
            int TargetValue = this.listEnemies.Count;

            bool Success = false;
            while(true)
            {
                if (this.OnFingerAnim == false)
                {
                    // Input is re-enabled every time the guide restarts, not only once per round.
                    SetController(true);
                    this.ResetDottedLine();
                    this.SetStartFinger(true);
                    this.SetFinger(0, this.GetScreenPos(0.28f, 0.45f), this.GetScreenPos(0.28f, 0.45f));
                    this.SetFinger(1,  this.GetScreenPos(0.75f, 0.68f), this.GetScreenPos(0.75f, 0.68f));
                    // Moving phase 1 s, linger 3 s, faked hold of 3 s. Because start equals end,
                    // the markers stay still.
                    this.PlayFingerAnim(1f, 3f, 3f);
                }

                if (Mng_Controller.CurrentSoundWaveCount <= 0)
                {
                    bool Escape = true;
                    for (int i = 0; i < listEnemies.Count; i++)
                    {
                        if (listEnemies[i].gameObject.activeInHierarchy == true)
                        {
                            Escape = false;
                            break;
                        }
                    }

                    if (Escape == true)
                    {
                        Success = true;
                        break;
                    }
                }

                yield return new WaitForFixedUpdate();
            }

            if (Success == true) break;
        }

        // Restores the guide colours and cancels the guide before the mirrored round.
        this.SetFingerAlpha(1f);
        this.SetDotColor(new Color(1f,1f,1f,0.7f));
        this.OnExitAnimCoroutine = true;
        this.ResetDottedLine();
        this.GO_RockPoint.SetActive(false);

        yield return new WaitForSeconds(1f);

        SetController(true);
        this.SaveScoreSeed();
        // Mirror of the previous round: the rock point moves to the left column, and the guide
        // runs from the right side.
        while(true)
        {
            TutoFullPopup.gameObject.SetActive(true);
            Mng_Score.instance.ResetCombo();

            this.listEnemies.Clear();

            this.GO_RockPoint.SetActive(true);
            this.GO_RockPoint.transform.position = this.GetScreenPos(0.26f, 0.68f);

            this.listEnemies.Add(this.SpawnApple(SpawnType.Normal, this.GetScreenPos(0.26f, 0.36f), 2, (int)BasicApple.Normal));
            this.listEnemies.Add(this.SpawnApple(SpawnType.Normal, this.GetScreenPos(0.26f, 0.47f), 2, (int)BasicApple.Normal));
            this.listEnemies.Add(this.SpawnApple(SpawnType.Normal, this.GetScreenPos(0.26f, 0.56f), 2, (int)BasicApple.Normal));

            this.listEnemies.Add(this.SpawnApple(SpawnType.Normal, this.GetScreenPos(0.56f, 0.56f), 2, (int)BasicApple.Normal));
            this.listEnemies.Add(this.SpawnApple(SpawnType.Normal, this.GetScreenPos(0.68f, 0.47f), 2, (int)BasicApple.Normal));
            this.listEnemies.Add(this.SpawnApple(SpawnType.Normal, this.GetScreenPos(0.74f, 0.36f), 2, (int)BasicApple.Normal));
            int TargetValue = this.listEnemies.Count;

            bool Success = false;
            while(true)
            {
                if (this.OnFingerAnim == false)
                {
                    this.ResetDottedLine();
                    this.SetStartFinger(false);
                    this.SetFinger(1, this.GetScreenPos(0.26f, 0.68f), this.GetScreenPos(0.26f, 0.68f));
                    this.SetFinger(0,  this.GetScreenPos(0.74f, 0.45f), this.GetScreenPos(0.74f, 0.45f));
                    this.PlayFingerAnim(1f, 3f, 3f);
                }

                if (Mng_Controller.CurrentSoundWaveCount <= 0)
                {
                    bool Escape = true;
                    for (int i = 0; i < listEnemies.Count; i++)
                    {
                        if (listEnemies[i].gameObject.activeInHierarchy == true)
                        {
                            Escape = false;
                            break;
                        }
                    }

                    if (Escape == true)
                    {
                        Success = true;
                        break;
                    }
                }

                yield return new WaitForFixedUpdate();
            }

            if (Success == true) break;
        }

        this.GO_RockPoint.SetActive(false);
        this.OnExitAnimCoroutine = true;
        this.ResetDottedLine();
        TutoFullPopup.gameObject.SetActive(false);

        yield return new WaitForSeconds(1f);

        SetController(false);

        popupDialogue = this.GetPopupDialogue();

        if (popupDialogue != null)
        {
            popupDialogue.HideBlock();
            SetBlockToObject(popupDialogue.gameObject);

            int DialogueIndex = 0;
            while (true)
            {
                switch (DialogueIndex)
                {
                    case 0:
                        popupDialogue.Renew(DialogueFace.DJ2, Localization.instance.Get("Tutorial_02_03"), -1, false);
                        break;
                    case 1:
                        popupDialogue.Renew(DialogueFace.DJ2, Localization.instance.Get("Tutorial_02_04"), 102, true);
                        break;
                }

                while (true)
                {
                    if (popupDialogue.Finished) break;

                    yield return new WaitForFixedUpdate();
                }
                yield return new WaitForSeconds(0.1f);
                Emphasis_Block.transform.parent = null;

                DialogueIndex++;
                if (DialogueIndex >= 2) break;
            }
        }

        RemoveBlockFromObject();

        yield return new WaitForSeconds(1f);

        this.ClearTutorial();
    }

    /// <summary>
    /// Third tutorial, for stage index 4. It twice spawns a block of 18 apples, fills the
    /// power-shot gauge by code, and waits for the player to shake the device. Each shake fires the
    /// power shot, and after 4 s any surviving apples are switched off before the next dialogue.
    /// </summary>
    IEnumerator Tutorial2InCoroutine()
    {
        this.SetFingerAlpha(1f);

        SetController(false);

        Popup_Dialogue popupDialogue = this.GetPopupDialogue();

        popupDialogue = GetPopupDialogue();
        if (popupDialogue != null)
        {
            popupDialogue.ShowBlock();
            popupDialogue.Renew(DialogueFace.DJ2, Localization.instance.Get("Tutorial_03_01"), -1, true);

            while (true)
            {
                // Left when the popup deactivates itself, as in the opening of the demonstration
                // stage.
                if (!popupDialogue.gameObject.activeInHierarchy) break;

                yield return new WaitForFixedUpdate();
            }
        }

        yield return new WaitForSeconds(0.5f);

        this.listEnemies.Clear();
        // Rows of 6, 5, 4 and 3 apples from top to bottom, forming a downward triangle.
        this.listEnemies.Add(this.SpawnApple(SpawnType.Normal, this.GetScreenPos(0.128f, 0.736f), 1, (int)BasicApple.Normal));
        this.listEnemies.Add(this.SpawnApple(SpawnType.Normal, this.GetScreenPos(0.28f, 0.76f)  , 1, (int)BasicApple.Normal));
        this.listEnemies.Add(this.SpawnApple(SpawnType.Normal, this.GetScreenPos(0.43f, 0.772f) , 1, (int)BasicApple.Normal));
        this.listEnemies.Add(this.SpawnApple(SpawnType.Normal, this.GetScreenPos(0.57f, 0.772f) , 1, (int)BasicApple.Normal));
        this.listEnemies.Add(this.SpawnApple(SpawnType.Normal, this.GetScreenPos(0.72f, 0.76f)  , 1, (int)BasicApple.Normal));
        this.listEnemies.Add(this.SpawnApple(SpawnType.Normal, this.GetScreenPos(0.872f, 0.736f) , 1, (int)BasicApple.Normal));

        this.listEnemies.Add(this.SpawnApple(SpawnType.Normal, this.GetScreenPos(0.195f, 0.624f), 1, (int)BasicApple.Normal));
        this.listEnemies.Add(this.SpawnApple(SpawnType.Normal, this.GetScreenPos(0.348f, 0.648f), 1, (int)BasicApple.Normal));
        this.listEnemies.Add(this.SpawnApple(SpawnType.Normal, this.GetScreenPos(0.5f, 0.656f) , 1, (int)BasicApple.Normal));
        this.listEnemies.Add(this.SpawnApple(SpawnType.Normal, this.GetScreenPos(0.652f, 0.648f), 1, (int)BasicApple.Normal));
        this.listEnemies.Add(this.SpawnApple(SpawnType.Normal, this.GetScreenPos(0.805f, 0.624f), 1, (int)BasicApple.Normal));

        this.listEnemies.Add(this.SpawnApple(SpawnType.Normal, this.GetScreenPos(0.278f, 0.52f), 1, (int)BasicApple.Normal));
        this.listEnemies.Add(this.SpawnApple(SpawnType.Normal, this.GetScreenPos(0.43f, 0.544f), 1, (int)BasicApple.Normal));
        this.listEnemies.Add(this.SpawnApple(SpawnType.Normal, this.GetScreenPos(0.57f, 0.544f), 1, (int)BasicApple.Normal));
        this.listEnemies.Add(this.SpawnApple(SpawnType.Normal, this.GetScreenPos(0.722f, 0.52f), 1, (int)BasicApple.Normal));

        this.listEnemies.Add(this.SpawnApple(SpawnType.Normal, this.GetScreenPos(0.36f, 0.418f), 1, (int)BasicApple.Normal));
        this.listEnemies.Add(this.SpawnApple(SpawnType.Normal, this.GetScreenPos(0.5f, 0.435f), 1, (int)BasicApple.Normal));
        this.listEnemies.Add(this.SpawnApple(SpawnType.Normal, this.GetScreenPos(0.64f, 0.418f), 1, (int)BasicApple.Normal));

        yield return new WaitForSeconds(1f);

        // Records the gauge target's z so it can be written back after the fill.
        float defaultZLayer = this.Emphasis_PowerShot.GO_Target.transform.position.z;
        Vector3 TmpPos = this.Emphasis_PowerShot.GO_Target.transform.position;
        TmpPos.z = 80f;

        // Gauge length comes from the first entry of CVSATI.PowerShotTime.
        Mng_Controller.instance.PowerShotTime = CVSATI.PowerShotTime[0];

        // Step per fixed frame is deltaTime × (PowerShotTime / 2) × 2 = deltaTime × PowerShotTime.
        // The gauge is therefore full after one second of summed deltaTime, whatever PowerShotTime
        // is. For example, with PowerShotTime 3, each 0.02 s step adds 0.06.
        float PowerShotSpeed = Mng_Controller.instance.PowerShotTime / 2;
        while (true)
        {
            Mng_Controller.instance.PowerShotDeltaTime += Time.deltaTime * PowerShotSpeed * 2.0f;
            Mng_Controller.instance.RenewPrgPowerShot();

            // Clamps the gauge to full, sets PowerShotState to 1 and plays the fill effect. After
            // 1.5 s, the stage drops the block if it is still active.
            if (Mng_Controller.instance.PowerShotDeltaTime >= Mng_Controller.instance.PowerShotTime)
            {
                Mng_Controller.PowerShotState = 1;
				Mng_Controller.instance.PowerShotDeltaTime = Mng_Controller.instance.PowerShotTime;
                Mng_Controller.instance.RenewPrgPowerShot();

                Mng_Controller.instance.AnimFillFullPowershot();

                yield return new WaitForSeconds(1.5f);
                if (Emphasis_Block.activeInHierarchy == true)
                {
                    Emphasis_Block.SetActive(false);
                }
                break;
            }

            yield return new WaitForFixedUpdate();
        }

        TmpPos.z = defaultZLayer;
        this.Emphasis_PowerShot.GO_Target.transform.position = TmpPos;

        Emphasis_Block.transform.parent = null;

        SetController(false);

        popupDialogue = this.GetPopupDialogue();

        if (popupDialogue != null)
        {
            popupDialogue.HideBlock();
            SetBlockToObject(popupDialogue.gameObject);

            Emphasis_Block.transform.parent = null;
            popupDialogue.Renew(DialogueFace.DJ1, Localization.instance.Get("Tutorial_03_02"), -1, true);

            while (true)
            {
                if (popupDialogue.Finished) break;

                yield return new WaitForFixedUpdate();
            }
        }

        RemoveBlockFromObject();

        // Restarts the looping "shake" animation from its first frame before showing the hand.
        this.GO_ShakeHand.state.ClearTracks();
        this.GO_ShakeHand.state.SetAnimation(0, "shake", true);
        this.GO_ShakeHand.gameObject.SetActive(true);

        // Polls the shake manager every fixed step. If no Mng_Shaking exists, this loop never
        // ends.
        Mng_Shaking managerShaker = FindObjectOfType(typeof(Mng_Shaking)) as Mng_Shaking;
        while (true)
        {
            if (managerShaker != null && managerShaker.IsShaked())
            {
                Mng_Controller.instance.FirePowerShot();
                break;
            }

            yield return new WaitForFixedUpdate();
        }

        this.GO_ShakeHand.gameObject.SetActive(false);
        // Gives the shot 4 s to play out, then switches off every apple of the batch, whether or
        // not it was hit.
        yield return new WaitForSeconds(4f);

        for (int i = 0; i < listEnemies.Count; i++)
        {
            listEnemies[i].OffActive();
        }

        SetController(false);

        popupDialogue = this.GetPopupDialogue();

        if (popupDialogue != null)
        {
            popupDialogue.HideBlock();
            SetBlockToObject(popupDialogue.gameObject);

            Emphasis_Block.transform.parent = null;
            popupDialogue.Renew(DialogueFace.DJ2, Localization.instance.Get("Tutorial_03_03"), -1, true);

            while (true)
            {
                if (popupDialogue.Finished) break;

                yield return new WaitForFixedUpdate();
            }
        }

        RemoveBlockFromObject();

        yield return new WaitForSeconds(0.5f);

        // Same 18-apple layout again for the second power shot.
        this.listEnemies.Clear();
        this.listEnemies.Add(this.SpawnApple(SpawnType.Normal, this.GetScreenPos(0.128f, 0.736f), 1, (int)BasicApple.Normal));
        this.listEnemies.Add(this.SpawnApple(SpawnType.Normal, this.GetScreenPos(0.28f, 0.76f), 1, (int)BasicApple.Normal));
        this.listEnemies.Add(this.SpawnApple(SpawnType.Normal, this.GetScreenPos(0.43f, 0.772f), 1, (int)BasicApple.Normal));
        this.listEnemies.Add(this.SpawnApple(SpawnType.Normal, this.GetScreenPos(0.57f, 0.772f), 1, (int)BasicApple.Normal));
        this.listEnemies.Add(this.SpawnApple(SpawnType.Normal, this.GetScreenPos(0.72f, 0.76f), 1, (int)BasicApple.Normal));
        this.listEnemies.Add(this.SpawnApple(SpawnType.Normal, this.GetScreenPos(0.872f, 0.736f), 1, (int)BasicApple.Normal));

        this.listEnemies.Add(this.SpawnApple(SpawnType.Normal, this.GetScreenPos(0.195f, 0.624f), 1, (int)BasicApple.Normal));
        this.listEnemies.Add(this.SpawnApple(SpawnType.Normal, this.GetScreenPos(0.348f, 0.648f), 1, (int)BasicApple.Normal));
        this.listEnemies.Add(this.SpawnApple(SpawnType.Normal, this.GetScreenPos(0.5f, 0.656f), 1, (int)BasicApple.Normal));
        this.listEnemies.Add(this.SpawnApple(SpawnType.Normal, this.GetScreenPos(0.652f, 0.648f), 1, (int)BasicApple.Normal));
        this.listEnemies.Add(this.SpawnApple(SpawnType.Normal, this.GetScreenPos(0.805f, 0.624f), 1, (int)BasicApple.Normal));

        this.listEnemies.Add(this.SpawnApple(SpawnType.Normal, this.GetScreenPos(0.278f, 0.52f), 1, (int)BasicApple.Normal));
        this.listEnemies.Add(this.SpawnApple(SpawnType.Normal, this.GetScreenPos(0.43f, 0.544f), 1, (int)BasicApple.Normal));
        this.listEnemies.Add(this.SpawnApple(SpawnType.Normal, this.GetScreenPos(0.57f, 0.544f), 1, (int)BasicApple.Normal));
        this.listEnemies.Add(this.SpawnApple(SpawnType.Normal, this.GetScreenPos(0.722f, 0.52f), 1, (int)BasicApple.Normal));

        this.listEnemies.Add(this.SpawnApple(SpawnType.Normal, this.GetScreenPos(0.36f, 0.418f), 1, (int)BasicApple.Normal));
        this.listEnemies.Add(this.SpawnApple(SpawnType.Normal, this.GetScreenPos(0.5f, 0.435f), 1, (int)BasicApple.Normal));
        this.listEnemies.Add(this.SpawnApple(SpawnType.Normal, this.GetScreenPos(0.64f, 0.418f), 1, (int)BasicApple.Normal));

        yield return new WaitForSeconds(1f);

        defaultZLayer = this.Emphasis_PowerShot.GO_Target.transform.position.z;
        TmpPos = this.Emphasis_PowerShot.GO_Target.transform.position;
        TmpPos.z = 80f;

        Mng_Controller.instance.PowerShotTime = CVSATI.PowerShotTime[0];

        // Fill speed is doubled here: each step adds 2 × PowerShotTime × deltaTime, so one fill
        // takes 0.5 s of summed deltaTime.
        PowerShotSpeed = Mng_Controller.instance.PowerShotTime;
        while (true)
        {
            Mng_Controller.instance.PowerShotDeltaTime += Time.deltaTime * PowerShotSpeed * 2.0f;
            Mng_Controller.instance.RenewPrgPowerShot();

            if (Mng_Controller.instance.PowerShotDeltaTime >= Mng_Controller.instance.PowerShotTime)
            {
                // Each full gauge raises PowerShotState. Below 3, the gauge restarts from empty;
                // at 3, it stays full and the loop ends after 1.5 s. For example, if the state is
                // 1 on entry, it goes 1 → 2 (refill), then 2 → 3 (stop).
                Mng_Controller.PowerShotState++;

                if(Mng_Controller.PowerShotState < 3) Mng_Controller.instance.PowerShotDeltaTime = 0f;
                else Mng_Controller.instance.PowerShotDeltaTime = Mng_Controller.instance.PowerShotTime;

                Mng_Controller.instance.RenewPrgPowerShot();
				Mng_Controller.instance.RenewColorPrgPowerShot();

                Mng_Controller.instance.AnimFillFullPowershot();

                if (Mng_Controller.PowerShotState >= 3)
                {
                    yield return new WaitForSeconds(1.5f);
                    if (Emphasis_Block.activeInHierarchy == true)
                    {
                        Emphasis_Block.SetActive(false);
                    }
                    break;    
                }
               
            }

            yield return new WaitForFixedUpdate();
        }

        TmpPos.z = defaultZLayer;

        Emphasis_Block.transform.parent = null;

        this.GO_ShakeHand.state.ClearTracks();
        this.GO_ShakeHand.state.SetAnimation(0, "shake", true);
        this.GO_ShakeHand.gameObject.SetActive(true);

        managerShaker = FindObjectOfType(typeof(Mng_Shaking)) as Mng_Shaking;
        while (true)
        {
            if (managerShaker != null && managerShaker.IsShaked() == true)
            {
                Mng_Controller.instance.FirePowerShot();
                break;
            }

            yield return new WaitForFixedUpdate();
        }

        this.GO_ShakeHand.gameObject.SetActive(false);
        yield return new WaitForSeconds(4f);

        for (int i = 0; i < listEnemies.Count; i++)
        {
            listEnemies[i].OffActive();
        }

        SetController(false);

        popupDialogue = this.GetPopupDialogue();

        if (popupDialogue != null)
        {
            popupDialogue.HideBlock();
            SetBlockToObject(popupDialogue.gameObject);

            Emphasis_Block.transform.parent = null;
            popupDialogue.Renew(DialogueFace.DJ2, Localization.instance.Get("Tutorial_03_04"), -1, true);

            while (true)
            {
                if (popupDialogue.Finished) break;

                yield return new WaitForFixedUpdate();
            }
        }

		RemoveBlockFromObject();
        yield return new WaitForSeconds(1f);
        this.ClearTutorial();
    }


    /// <summary>
    /// Takes a free apple of the given prefab index from the pool, moves it and tags its enemy type
    /// by index (0, 1 or 2), then initialises it. The result is added to listEnemies by the
    /// callers. Indices other than 0–2 keep the prefab's own enemyType.
    /// </summary>
    Enemies_AppleTutorial SpawnApple(SpawnType spawnType, Vector3 TmpSpawnPos, int AppleTutorialIndex, int Level)
    {
        Enemies_AppleTutorial TmpEnemies = GetPooledEnemy(AppleTutorialIndex);
        if (TmpEnemies != null)
        {
            TmpEnemies.transform.position = TmpSpawnPos;
            TmpEnemies.AppleTutorialIndex = AppleTutorialIndex;
            switch (AppleTutorialIndex)
            {
                case 0:
                    TmpEnemies.enemyType = EnemiesType.TutorialApple0;
                    break;
                case 1:
                    TmpEnemies.enemyType = EnemiesType.TutorialApple1;
                    break;
                case 2:
                    TmpEnemies.enemyType = EnemiesType.TutorialApple2;
                    break;
            }
            
            // Prefab 2 apples get ShatterAppleLevel._1 instead of the requested level, but only
            // when the saved progress shows round 2 of episode 0 as cleared.
            if (AppleTutorialIndex == 2 
                && GameData.userinfo.ClearRound.get() == 2
                && GameData.userinfo.ClearEpisode.get() == 0)
            {
                Level = (int)ShatterAppleLevel._1;    
            }

            TmpEnemies.Init(spawnType, Level, TmpSpawnPos, -1);
            TmpEnemies.BeIgnoreScoreGold(false, true);
        }

        return TmpEnemies;
    }

    /// <summary>
    /// Linear search of the pool for an inactive apple whose name equals the prefab index. If none
    /// is found, a new one is created.
    /// </summary>
    Enemies_AppleTutorial GetPooledEnemy(int AppleTutorialIndex)
    {
        for (int i = 0; i < this.listPooledEnemy.Count; i++)
        {
            if (this.listPooledEnemy[i].gameObject.activeInHierarchy == false
                && string.Equals(AppleTutorialIndex.ToString(), this.listPooledEnemy[i].name))
            {
                return this.listPooledEnemy[i];
            }
        }

        // New apples are created far above the screen, named after their index so the search above
        // can match them, switched off, and pooled. The caller then initialises them.
        Enemies_AppleTutorial enemies = Instantiate(this.Pf_AppleTutorial[AppleTutorialIndex]
                                                   , new Vector3(0f, 5000f, 0f), Quaternion.identity) as Enemies_AppleTutorial;
        enemies.name = AppleTutorialIndex.ToString();
        enemies.OffActive();
        this.listPooledEnemy.Add(enemies);
        return enemies;
    }

    /// <summary>
    /// Turns the player controller on or off as a whole.
    /// </summary>
    void SetController(bool IsEnable)
    {
        Mng_Controller.instance.SetActive(IsEnable);
    }

    /// <summary>
    /// Sets the alpha of both thumb skeletons.
    /// </summary>
    void SetFingerAlpha(float TmpAlpha)
    {
        this.animFingerLeft.skeleton.A  = TmpAlpha;
        this.animFingerRight.skeleton.A = TmpAlpha;
    }

    /// <summary>
    /// Tints every dot and all four touch markers. This depends on CreateDottedLine having filled
    /// PS_DottedLine with MaxCountOfDots entries.
    /// </summary>
    void SetDotColor(Color TmpColor)
    {
        for(int i = 0; i < this.MaxCountOfDots; ++i)
        {
            this.PS_DottedLine[i].Color = TmpColor;
        }

        this.PS_TouchFirstIn.Color   = TmpColor;
        this.PS_TouchFirstOut.Color  = TmpColor;
        this.PS_TouchSecondIn.Color  = TmpColor;
        this.PS_TouchSecondOut.Color = TmpColor;
    }

    /// <summary>
    /// Stops the tutorial music and finishes the game as a success, if a GameManager exists.
    /// </summary>
    void ClearTutorial()
    {
        if (AS_BGM != null) AS_BGM.Stop();
        if (GameManager.instance != null)
            GameManager.instance.FinishGame(true);
    }

    /// <summary>
    /// Builds the dot sprites once, copying their count and spacing from Mng_Controller. The dots
    /// start hidden, parked at HidePosDots, and shrink from first to last. It also binds the
    /// iterator to Path and works out MaxLength.
    /// </summary>
    void CreateDottedLine()
    {
        this.HidePosDots = new Vector3(0f, 10000f, 0f);
        this.MaxCountOfDots = Mng_Controller.instance.MaxCountOfDots;
        this.IntervalOfDottedLine = Mng_Controller.instance.IntervalOfDottedLine;

        this.Path_Iterator = this.Path.Spline.GetIterator();
        this.Path_Iterator.SetTransform(Path.transform);

        PackedSprite PS_Guideline = Resources.Load("Prefabs/FAGuidlineDot", typeof(PackedSprite)) as PackedSprite;

        this.PS_DottedLine = new PackedSprite[this.MaxCountOfDots];
        // Initial dot scale falls linearly. For example, with 20 dots, DeltaScale = 0.975 / 20 =
        // 0.04875, so dot 0 gets 1.025 and dot 19 gets 1.025 − 0.926 = 0.099, each times
        // ScreenRate. DrawDottedLine overwrites these scales while the dots are visible.
        float DeltaScale = (1f - 0.025f) / (float)this.MaxCountOfDots;
        for (int i = 0; i < this.MaxCountOfDots; i++)
        {
            this.PS_DottedLine[i] = Instantiate(PS_Guideline, this.HidePosDots, Quaternion.identity) as PackedSprite;
            this.PS_DottedLine[i].transform.parent     = this.DottedLineParent.transform;
            this.PS_DottedLine[i].transform.localScale = Vector3.one * (1f - (DeltaScale * i) + 0.025f) * Mng_Resolution.ScreenRate;
            this.PS_DottedLine[i].transform.position   = this.HidePosDots;
            this.PS_DottedLine[i].gameObject.SetActive(false);
        }

        Vector3 SATIPos = SATIController.instance.transform.position;
        float TmpDistance = Vector3.Distance(SATIPos, new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, SATIPos.z));
        // Distance from SATI to the point (width/2, height/2) plus the screen diagonal. On
        // 1280×720, the diagonal adds about 1468.6.
        this.MaxLength =  TmpDistance + Mathf.Sqrt(Mathf.Pow(Screen.width, 2f) + Mathf.Pow(Screen.height, 2f));

        this.ResetDottedLine();
    }

    /// <summary>
    /// Hides the whole guide: it clears FingerCount, deactivates the dot parent, parks and hides
    /// every dot, and rewinds and hides the four touch markers. Stage loops call it before setting
    /// up fingers, because SetFinger only raises FingerCount.
    /// </summary>
    void ResetDottedLine()
    {
        this.FingerCount = 0;
        this.DottedLineParent.SetActive(false);
        if (this.PS_DottedLine != null)
        {
            for (int i = 0; i < this.PS_DottedLine.Length; i++)
            {
                this.PS_DottedLine[i].transform.position = this.HidePosDots;
                this.PS_DottedLine[i].gameObject.SetActive(false);
            }
        }

        // Rewinds each marker to animation 0 before hiding it, so a marker reappears in the base
        // charge state.
        this.PS_TouchFirstIn.PlayAnim(0);
        this.PS_TouchFirstOut.PlayAnim(0);
        this.PS_TouchSecondIn.PlayAnim(0);
        this.PS_TouchSecondOut.PlayAnim(0);
        this.PS_TouchFirstIn.gameObject.SetActive(false);
        this.PS_TouchFirstOut.gameObject.SetActive(false);
        this.PS_TouchSecondIn.gameObject.SetActive(false);
        this.PS_TouchSecondOut.gameObject.SetActive(false);
    }

    void SetStartFinger(bool TmpIsFirstFingerLeft)
    {
        this.IsFirstFingerLeft = TmpIsFirstFingerLeft;
    }

    /// <summary>
    /// Fixed-path version: it stores where a touch starts and ends, and selects the timed
    /// coroutine. Index 0 is the first touch, and index 1 is the second. Other indices only clear
    /// OnFollow.
    /// </summary>
    void SetFinger(int FingerIndex, Vector3 StartingPos, Vector3 EndingPos)
    {
        switch (FingerIndex)
        {
            case 0:
                this.FirstFinger_StartingPos = StartingPos;
                this.FirstFinger_EndingPos = EndingPos;
                // Keeps a count of 2 if the second touch was set first.
                if (this.FingerCount < 2) this.FingerCount = 1;
                break;
            case 1:
                this.SecondFinger_StartingPos = StartingPos;
                this.SecondFinger_EndingPos = EndingPos;
                this.FingerCount = 2;
                break;
        }

        this.OnFollow = false;
    }

    /// <summary>
    /// Follow version: the touch markers track the given transforms each fixed step, and the follow
    /// coroutine is selected.
    /// </summary>
    void SetFinger(int FingerIndex, Transform Tf_Target)
    {
        switch (FingerIndex)
        {
            case 0:
                this.Tf_TargetFirst = Tf_Target;
                if (this.FingerCount < 2) this.FingerCount = 1;
                break;
            case 1:
                this.Tf_TargetSecond = Tf_Target;
                this.FingerCount = 2;
                break;
        }

        this.OnFollow = true;
    }

    /// <summary>
    /// Starts one guide run, unless one is already running. It resets the charge state and hold
    /// timer, and stores the hold length that DrawDottedLine measures TouchRate against.
    /// </summary>
    void PlayFingerAnim(float AnimTime, float DelayTime, float TmpFullPowerTime)
    {
        if (this.OnFingerAnim) return;

        this.OnFingerAnim = true;
        // Clearing the cancel flag here means a cancel set while no guide runs does not stop the
        // next one.
        this.OnExitAnimCoroutine = false;

        this.LastFullPowerState = 0;
        this.TouchTime = 0f;
        this.FullPowerTime = TmpFullPowerTime;

        // Whichever SetFinger overload ran last decides between the timed path and the
        // transform-following guide.
        if (this.OnFollow == false)
        {
            StartCoroutine(this.PlayFingerAnimInCoroutine(AnimTime, DelayTime));
        }
        else
        {
            StartCoroutine(this.PlayFingerAnimInCoroutine());
        }
    }

    /// <summary>
    /// Timed guide. The first thumb idles for 1 s, then holds or taps while its marker moves from
    /// start to end for AnimTime. The markers then linger for DelayTime, the thumbs idle for 1 s,
    /// everything hides, and the busy flag clears after 1 more second. With two touches, the second
    /// thumb is staged in three 1 s steps before the first marker moves.
    /// </summary>
    IEnumerator PlayFingerAnimInCoroutine(float AnimTime, float DelayTime)
    {
        // The right thumb is positioned even for a single touch. It stays hidden unless the
        // two-touch staging activates it.
        this.SetRightFingerPos(this.SecondFinger_StartingPos);
        this.SetLeftFingerPos(this.FirstFinger_StartingPos);

        this.animFingerLeft.state.ClearTracks();
        if (this.IsFirstFingerLeft == true)
        {
            this.animFingerLeft.state.SetAnimation(0, "thumb_L_idle", false);
        }
        else
        {
            this.animFingerLeft.state.SetAnimation(0, "thumb_R_idle", false);
        }
        this.animFingerLeft.gameObject.SetActive(true);

        // One second of idle pose, cut short if the stage cancels.
        float ExitTimeOfLoop = Time.time + 1f;
        while (true)
        {
            if (Time.time > ExitTimeOfLoop) break;

            if (this.OnExitAnimCoroutine == true) break;

            yield return new WaitForFixedUpdate();
        }

        if (this.OnExitAnimCoroutine == false)
        {
            this.animFingerLeft.state.ClearTracks();
            // A positive FullPowerTime shows a looping hold; zero shows a looping tap.
            if (this.FullPowerTime > 0)
            {
                if (this.IsFirstFingerLeft == true)
                {
                    this.animFingerLeft.state.SetAnimation(0, "thumb_L_hold", true);
                }
                else
                {
                    this.animFingerLeft.state.SetAnimation(0, "thumb_R_hold", true);
                }
            }
            else
            {
                if (IsFirstFingerLeft == true)
                {
                    this.animFingerLeft.state.SetAnimation(0, "thumb_L_touch", true);
                }
                else
                {
                    this.animFingerLeft.state.SetAnimation(0, "thumb_R_touch", true);
                }
            }
            
            this.PS_TouchFirstIn.transform.position = this.FirstFinger_StartingPos;
            this.PS_TouchFirstOut.transform.position = this.FirstFinger_StartingPos;
            this.PS_TouchFirstIn.gameObject.SetActive(true);
            this.PS_TouchFirstOut.gameObject.SetActive(true);

            // Constant speed so each marker covers its path in AnimTime. For example, from (−200,
            // 0) to (−200, 100) with AnimTime 2, the speed is 50 units per second and the
            // direction is (0, 1, 0). When start equals end, the distance is 0 and the normalized
            // direction is the zero vector, so the marker stays in place.
            float MovingSpeed_First = Vector3.Distance(this.FirstFinger_StartingPos, this.FirstFinger_EndingPos) / AnimTime;
            float MovingSpeed_Second = Vector3.Distance(this.SecondFinger_StartingPos, this.SecondFinger_EndingPos) / AnimTime;
            Vector3 MovingDirection_First = (this.FirstFinger_EndingPos - this.FirstFinger_StartingPos).normalized;
            Vector3 MovingDirection_Second = (this.SecondFinger_EndingPos - this.SecondFinger_StartingPos).normalized;

            // Movement stops at MovingEndTime, and the whole guide ends DelayTime later.
            float MovingEndTime = Time.time + AnimTime;
            float AnimEndTime = Time.time + AnimTime + DelayTime;

            // Dots are positioned once while their parent is still hidden, and shown one fixed
            // step later. After that, FixedUpdate keeps redrawing them because the parent is
            // active.
            this.DrawDottedLine();
            yield return new WaitForFixedUpdate();
            this.DottedLineParent.SetActive(true);

            while (true)
            {
                if (Time.time <= MovingEndTime)
                {
                    if (this.FingerCount == 2)
                    {
                        // The second marker is still hidden on the first pass because
                        // ResetDottedLine turned it off. That pass takes the staging branch; later
                        // passes move the marker.
                        if (this.PS_TouchSecondIn.gameObject.activeInHierarchy)
                        {
                            PS_TouchSecondIn.transform.Translate(MovingDirection_Second * MovingSpeed_Second * Time.deltaTime, Space.World);
                            this.PS_TouchSecondOut.transform.position = this.PS_TouchSecondIn.transform.position;
                        }
                        else
                        {
                            // Each of the three staging waits lasts 1 s, counts toward TouchTime
                            // (so the faked charge keeps building), and can be cut short by a
                            // cancel.
                            ExitTimeOfLoop = Time.time + 1f;
                            while (true)
                            {
                                if (Time.time > ExitTimeOfLoop) break;

                                if (this.OnExitAnimCoroutine == true) break;

                                yield return new WaitForFixedUpdate();
                                this.TouchTime += Time.deltaTime;
                            }

                            if (this.OnExitAnimCoroutine == false)
                            {
                                // Both end times move back by the time spent staging, so the
                                // moving window still lasts AnimTime after the second touch
                                // appears.
                                MovingEndTime += 1.0f;
                                AnimEndTime += 1.0f;

                                this.animFingerRight.gameObject.SetActive(true);
                                this.animFingerRight.state.ClearTracks();

                                if (this.IsFirstFingerLeft == true)
                                {
                                    this.animFingerRight.state.SetAnimation(0, "thumb_R_idle", false);
                                }
                                else
                                {
                                    this.animFingerRight.state.SetAnimation(0, "thumb_L_idle", false);
                                }

                                ExitTimeOfLoop = Time.time + 1f;
                                while (true)
                                {
                                    if (Time.time > ExitTimeOfLoop) break;

                                    if (this.OnExitAnimCoroutine == true) break;

                                    yield return new WaitForFixedUpdate();
                                    this.TouchTime += Time.deltaTime;
                                }

                                if (this.OnExitAnimCoroutine == false)
                                {
                                    MovingEndTime += 1.0f;
                                    AnimEndTime += 1.0f;

                                    this.animFingerRight.state.ClearTracks();
                                    if (this.FullPowerTime > 0)
                                    {
                                        if (this.IsFirstFingerLeft == true)
                                        {
                                            this.animFingerRight.state.SetAnimation(0, "thumb_R_hold", true);
                                        }
                                        else
                                        {
                                            this.animFingerRight.state.SetAnimation(0, "thumb_L_hold", true);
                                        }
                                    }
                                    else
                                    {
                                        if (IsFirstFingerLeft == true)
                                        {
                                            this.animFingerRight.state.SetAnimation(0, "thumb_R_touch", true);
                                        }
                                        else
                                        {
                                            this.animFingerRight.state.SetAnimation(0, "thumb_L_touch", true);
                                        }
                                    }
                                    
                                    // Second marker appears at its start position, switching
                                    // DrawDottedLine to the two-touch curve from the next draw on.
                                    this.PS_TouchSecondIn.transform.position = this.SecondFinger_StartingPos;
                                    this.PS_TouchSecondIn.gameObject.SetActive(true);
                                    this.PS_TouchSecondOut.transform.position = this.SecondFinger_StartingPos;
                                    this.PS_TouchSecondOut.gameObject.SetActive(true);
                                }

                                this.DrawDottedLine();
                                yield return new WaitForFixedUpdate();
                                this.DottedLineParent.SetActive(true);

                                ExitTimeOfLoop = Time.time + 1f;
                                while (true)
                                {
                                    if (Time.time > ExitTimeOfLoop) break;

                                    if (this.OnExitAnimCoroutine == true) break;

                                    yield return new WaitForFixedUpdate();
                                    this.TouchTime += Time.deltaTime;
                                }

                                MovingEndTime += 1.0f;
                                AnimEndTime += 1.0f;
                            }
                        }
                    }
                    // The first marker moves every pass of the moving window, including the pass
                    // that staged the second touch.
                    this.PS_TouchFirstIn.transform.Translate(MovingDirection_First * MovingSpeed_First * Time.deltaTime, Space.World);
                    this.PS_TouchFirstOut.transform.position = this.PS_TouchFirstIn.transform.position;
                }

                // Ends after the delay window, or at once on cancel. TouchTime keeps growing
                // through the delay window, so the charge can still rise while the markers rest.
                if (Time.time > AnimEndTime || this.OnExitAnimCoroutine == true) break;

                yield return new WaitForFixedUpdate();
                this.TouchTime += Time.deltaTime;
            }
        }

        // Guide visuals are hidden before the thumbs return to idle for a final second, unless the
        // stage has cancelled.
        this.ResetDottedLine();

        if (this.OnExitAnimCoroutine == false)
        {
            if (this.animFingerLeft.gameObject.activeInHierarchy == true)
            {
                this.animFingerLeft.state.ClearTracks();
                if (this.IsFirstFingerLeft == true)
                {
                    this.animFingerLeft.state.SetAnimation(0, "thumb_L_idle", false);
                }
                else
                {
                    this.animFingerLeft.state.SetAnimation(0, "thumb_R_idle", false);
                }
            }

            if (this.animFingerRight.gameObject.activeInHierarchy == true)
            {
                this.animFingerRight.state.ClearTracks();
                if (this.IsFirstFingerLeft == true)
                {
                    this.animFingerRight.state.SetAnimation(0, "thumb_R_idle", false);
                }
                else
                {
                    this.animFingerRight.state.SetAnimation(0, "thumb_L_idle", false);
                }
            }

            ExitTimeOfLoop = Time.time + 1f;
            while (true)
            {
                if (Time.time > ExitTimeOfLoop) break;

                if (this.OnExitAnimCoroutine == true) break;

                yield return new WaitForFixedUpdate();
            }
        }

        this.animFingerLeft.gameObject.SetActive(false);
        this.animFingerRight.gameObject.SetActive(false);

        // The busy flag is held one more second, so a stage loop restarting the guide leaves a 1 s
        // gap between runs.
        yield return new WaitForSeconds(1f);
        this.OnFingerAnim = false;
        this.OnExitAnimCoroutine = false;
    }

    /// <summary>
    /// Follow guide. The thumbs start in hold or tap pose right away, and the markers stick to the
    /// target transforms each fixed step. It ends when a target is destroyed or inactive, or when
    /// the stage cancels. The cleanup and 1 s busy tail match the timed version.
    /// </summary>
    IEnumerator PlayFingerAnimInCoroutine()
    {
        this.animFingerLeft.state.ClearTracks();
        if (this.FullPowerTime > 0)
        {
            if (this.IsFirstFingerLeft == true)
            {
                this.animFingerLeft.state.SetAnimation(0, "thumb_L_hold", true);
            }
            else
            {
                this.animFingerLeft.state.SetAnimation(0, "thumb_R_hold", true);
            }
        }
        else
        {
            if (IsFirstFingerLeft == true)
            {
                this.animFingerLeft.state.SetAnimation(0, "thumb_L_touch", true);
            }
            else
            {
                this.animFingerLeft.state.SetAnimation(0, "thumb_R_touch", true);
            }
        }

        this.animFingerLeft.gameObject.SetActive(true);

        // Needs Tf_TargetFirst to be set; no null check guards these first reads.
        this.PS_TouchFirstIn.transform.position = this.Tf_TargetFirst.position;
        this.PS_TouchFirstIn.gameObject.SetActive(true);
        this.PS_TouchFirstOut.transform.position = this.Tf_TargetFirst.position;
        this.PS_TouchFirstOut.gameObject.SetActive(true);

        if (this.FingerCount == 2)
        {
            this.animFingerRight.state.ClearTracks();
            if (this.FullPowerTime > 0)
            {
                if (this.IsFirstFingerLeft == true)
                {
                    this.animFingerRight.state.SetAnimation(0, "thumb_R_hold", true);
                }
                else
                {
                    this.animFingerRight.state.SetAnimation(0, "thumb_L_hold", true);
                }
            }
            else
            {
                if (IsFirstFingerLeft == true)
                {
                    this.animFingerRight.state.SetAnimation(0, "thumb_R_touch", true);
                }
                else
                {
                    this.animFingerRight.state.SetAnimation(0, "thumb_L_touch", true);
                }
            }
            
            // The second marker is placed but not activated here. It is turned on once the second
            // thumb appears, after one second.
            this.PS_TouchSecondIn.transform.position = this.Tf_TargetSecond.position;
            this.PS_TouchSecondOut.transform.position = this.Tf_TargetSecond.position;
        }

        this.DrawDottedLine();
        yield return new WaitForFixedUpdate();
        this.DottedLineParent.SetActive(true);

        // Time since this guide began, used only to delay the second thumb.
        float TmpTime = 0f;
        while (true)
        {
            this.TouchTime += Time.deltaTime;
            TmpTime += Time.deltaTime;

            if (this.FingerCount == 2)
            {
                // With two touches, losing either target, for example when the enemy is destroyed,
                // ends the guide.
                if (this.Tf_TargetFirst != null && this.Tf_TargetFirst.gameObject.activeInHierarchy
                    && this.Tf_TargetSecond != null && this.Tf_TargetSecond.gameObject.activeInHierarchy)
                {
                    this.PS_TouchFirstIn.transform.position = this.Tf_TargetFirst.position;
                    this.PS_TouchFirstOut.transform.position = this.Tf_TargetFirst.position;
                    if (this.PS_TouchFirstIn.gameObject.activeInHierarchy == false)
                    {
                        this.PS_TouchFirstIn.gameObject.SetActive(true);
                        this.PS_TouchFirstOut.gameObject.SetActive(true);
                    }

                    this.SetLeftFingerPos(Tf_TargetFirst.position);

                    this.PS_TouchSecondIn.transform.position = this.Tf_TargetSecond.position;
                    this.PS_TouchSecondOut.transform.position = this.Tf_TargetSecond.position;
                    if (this.PS_TouchSecondIn.gameObject.activeInHierarchy == true)
                    {
                        this.PS_TouchSecondIn.gameObject.SetActive(true);
                        this.PS_TouchSecondOut.gameObject.SetActive(true);
                    }

                    this.SetRightFingerPos(Tf_TargetSecond.position);

                    // The second thumb and its markers appear after the first second. From then
                    // on, DrawDottedLine runs the curve through both targets.
                    if (this.animFingerRight.gameObject.activeInHierarchy == false && TmpTime > 1f)
                    {
                        this.animFingerRight.gameObject.SetActive(true);
                        this.PS_TouchSecondIn.gameObject.SetActive(true);
                        this.PS_TouchSecondOut.gameObject.SetActive(true);
                    }
                }
                else break;
            }
            else
            {
                if (this.Tf_TargetFirst != null && this.Tf_TargetFirst.gameObject.activeInHierarchy)
                {
                    this.PS_TouchFirstIn.transform.position = this.Tf_TargetFirst.position;
                    this.PS_TouchFirstOut.transform.position = this.Tf_TargetFirst.position;
                    if (this.PS_TouchFirstIn.gameObject.activeInHierarchy == false)
                    {
                        this.PS_TouchFirstIn.gameObject.SetActive(true);
                        this.PS_TouchFirstOut.gameObject.SetActive(true);
                    }

                    this.SetLeftFingerPos(Tf_TargetFirst.position);
                }
                else break;
            }
            
            if (this.OnExitAnimCoroutine == true) break;

            yield return new WaitForFixedUpdate();
        }

        this.ResetDottedLine();
        this.animFingerLeft.gameObject.SetActive(false);
        this.animFingerRight.gameObject.SetActive(false);
        yield return new WaitForSeconds(1f);
        this.OnFingerAnim = false;
        this.OnExitAnimCoroutine = false;
    }

    /// <summary>
    /// Starts a highlight coroutine for one HUD element and returns immediately.
    /// </summary>
    void StartEmphasisObject(EmphasisObject TmpEmphasisObject, float PingPongRate, float PingPongTime)
    {
        StartCoroutine(StartEmphasisObjectObjectInCoroutine(TmpEmphasisObject, PingPongRate, PingPongTime));
    }

    /// <summary>
    /// Highlights one element. It moves the element's whole hierarchy to layer 31, attaches the
    /// blocking overlay, sets its z to 80, shows its explanation and pulses its scale. It ends once
    /// at least 1 s has passed and either the overlay is inactive or the screen is touched. Layer,
    /// position, scale and explanation are then restored, and the overlay is removed.
    /// </summary>
    IEnumerator StartEmphasisObjectObjectInCoroutine(EmphasisObject TmpEmphasisObject, float PingPongRate, float PingPongTime)
    {
        int defaultLayer = TmpEmphasisObject.GO_Target.layer;
        float defaultZLayer = TmpEmphasisObject.GO_Target.transform.position.z;
        Vector3 defaultScale =  TmpEmphasisObject.GO_Target.transform.localScale;

        // Returns the target and all its descendants, so the layer change covers the whole
        // hierarchy.
        Transform[] TmpGOs = TmpEmphasisObject.GO_Target.GetComponentsInChildren<Transform>();
        for (int i = 0; i < TmpGOs.Length; i++)
        {
            TmpGOs[i].gameObject.layer = 31;
        }

        SetBlockToObject(TmpEmphasisObject.GO_Target);

        #region Set Position
        Vector3 TmpPos = TmpEmphasisObject.GO_Target.transform.position;
        TmpPos.z = 80f;
        TmpEmphasisObject.GO_Target.transform.position = TmpPos;
        #endregion
        TmpEmphasisObject.ShowExplanation();

        float deltaTime = 0f;
        while (true)
        {
            if (PingPongTime > 0f && PingPongRate > 0f)
            {
                // PingPong of Time.time / PingPongTime between 0 and PingPongRate. With rate 0.1
                // and time 2, the scale swings between 1.0 and 1.1 of the original, with a full
                // cycle every 0.4 s; with time 5, the cycle lasts 1 s. A zero rate or time
                // disables the pulse.
                float PingPongSizeRate = Mathf.PingPong(Time.time / PingPongTime, PingPongRate);
                TmpEmphasisObject.GO_Target.transform.localScale = defaultScale * (1f + PingPongSizeRate);
            }

            deltaTime += Time.deltaTime;
            // Exit checks start only after the first second, so a touch still held from the
            // previous dialogue does not skip the highlight.
            if (deltaTime >= 1f)
            {
                if (!this.Emphasis_Block.activeInHierarchy) break;

                if (Input.touchCount > 0) break;
            }

            yield return new WaitForFixedUpdate();
        }

        #region Rollback z-axis
        // Writes back the whole starting position, x and y included, with its original z.
        TmpPos.z = defaultZLayer;
        TmpEmphasisObject.GO_Target.transform.position = TmpPos;
        // Removing the overlay also ends any other highlight that is waiting on it.
        RemoveBlockFromObject();
        #endregion

        // Scale is restored only when it was pulsed, matching the condition in the loop.
        if (PingPongTime > 0f && PingPongRate > 0f)
        {
            TmpEmphasisObject.GO_Target.transform.localScale = defaultScale;
        }
        // Every descendant gets the root's original layer, even if some children had different
        // layers before.
        for (int i = 0; i < TmpGOs.Length; i++)
        {
            TmpGOs[i].gameObject.layer = defaultLayer;
        }
        TmpEmphasisObject.HideExplanation();
    }

    /// <summary>
    /// Activates the overlay and attaches it to the target at local offset (0, 0, 1), so it moves
    /// with that object.
    /// </summary>
    void SetBlockToObject(GameObject TmpGO)
    {
        Emphasis_Block.SetActive(true);
        Emphasis_Block.transform.parent = TmpGO.transform;
        Emphasis_Block.transform.localPosition = new Vector3(0f, 0f, 1f);
    }
    /// <summary>
    /// Detaches and hides the overlay. Loops that wait for it to become inactive continue from
    /// here.
    /// </summary>
    void RemoveBlockFromObject()
    {
        Emphasis_Block.transform.parent = null;
        Emphasis_Block.SetActive(false);
    }

    /// <summary>
    /// Redraws the guide every fixed step while a guide runs, has not been cancelled and its dots
    /// are shown. The coroutines do the first draw themselves, before showing the dot parent.
    /// </summary>
    void FixedUpdate()
    {
        if (this.OnFingerAnim == true && this.OnExitAnimCoroutine == false 
            && this.DottedLineParent.activeInHierarchy == true)
        {
            this.DrawDottedLine();
        }
    }

    /// <summary>
    /// Rebuilds the guide curve and lays the dots on it. Control point 0 is the sound ball. With
    /// one touch, point 2 is the first marker and point 1 is their midpoint; with two, point 1 is
    /// the first marker and point 2 the second. The same call updates the charge colour state, the
    /// dot and marker sizes, the thumb positions and, when OnBot is positive, SATI's facing and the
    /// sound ball shake.
    /// </summary>
    void DrawDottedLine()
    {
        if (this.PS_DottedLine == null) return;
        // All three control points are flattened to z 0, so the curve lies in one plane.
        this.Path.Spline.m_points[0].m_point = SATIController.instance.skeletonSATI.GetSoundBallPos();
        this.Path.Spline.m_points[0].m_point.z = 0.0f;

        // The second touch marker being active is what switches the curve to its two-touch shape.
        if (this.PS_TouchSecondIn.gameObject.activeInHierarchy == false)
        {
            this.Path.Spline.m_points[2].m_point = this.PS_TouchFirstIn.transform.position;
            this.Path.Spline.m_points[2].m_point.z = 0.0f;
            // The thumb follows its touch point, sitting one unit lower in z than the flattened
            // curve.
            this.SetLeftFingerPos(Path.Spline.m_points[2].m_point - Vector3.forward);

            Vector3 centerPoint = (this.Path.Spline.m_points[0].m_point + this.Path.Spline.m_points[2].m_point) * 0.5f;
            this.Path.Spline.m_points[1].m_point = centerPoint;
        }
        else
        {
            this.Path.Spline.m_points[2].m_point = this.PS_TouchSecondIn.transform.position;
            this.Path.Spline.m_points[2].m_point.z = 0.0f;
            this.SetRightFingerPos(Path.Spline.m_points[2].m_point - Vector3.forward);

            this.Path.Spline.m_points[1].m_point = this.PS_TouchFirstIn.transform.position;
            this.Path.Spline.m_points[1].m_point.z = 0.0f;
            this.SetLeftFingerPos(Path.Spline.m_points[1].m_point - Vector3.forward);
        }

        // Rebuilds the spline after its points change, so Length and the iterator use the new
        // curve.
        this.Path.Spline.Build();

        float PointOnPathThisFrame;
        float PointOnPathLastFrame = 0.0f;
        // Step lengths shrink linearly, and each step is taken from the last dot. For example,
        // with IntervalOfDottedLine 40, 20 dots and ScreenRate 1, the steps are 40, 38, 36 … 2, so
        // the dots sit at 40, 78, 114 … and reach 420 in total, packing closer together farther
        // along the path.
        float DeltaPathDistancePerDot = this.IntervalOfDottedLine / (float)this.MaxCountOfDots;
        this.Path_Iterator.SetOffset(0.0f);

        float ScreenRate = 1.0f;
        // Without a hold time, TouchRate keeps its previous value. It is clamped to 1 either way.
        if (this.FullPowerTime > 0)
        {
            this.TouchRate = this.TouchTime / this.FullPowerTime;
        }
        if (this.TouchRate > 1.0f)
        {
            this.TouchRate = 1.0f;
        }

        int SpriteIndex = 0;
        Vector3 TmpScale = Vector3.one * (0.3f + (Mathf.PingPong(Time.time * 20f, 1.0f)) * 0.4f);
        float TmpGravityScale = 2.0f;
        // Charge state machine. Normal rises to TwiceOrYellow once TouchRate reaches
        // SecondPowerTime / FullPowerTime, and TwiceOrYellow rises to Big at a rate of 1. For
        // example, with a second-power time of 1 and a full time of 2, yellow comes at 0.5 and red
        // at 1. Big is reached only from TwiceOrYellow; a frame at 1 while still Normal leaves the
        // state unchanged.
        if (this.FullPowerTime > 0)
        {
            float FirstPowerTimeRate = 1f;
			float SecondPowerTimeRate = Mng_Controller.instance.GetSecondPowerTime() / Mng_Controller.instance.GetFullPowerTime();
            // No change happens once the state reaches the MaxLevelFullPower set by the stage, so
            // each practice round caps the guide's colour.
            if (this.LastFullPowerState < Mng_Controller.instance.MaxLevelFullPower)
            {
                if (this.TouchRate >= FirstPowerTimeRate)
                {
                    if (this.LastFullPowerState == (int)FullPowerState.TwiceOrYellow)
                    {
                        this.LastFullPowerState = (int)FullPowerState.Big;
                        if (GameManager.instance.OnBot.get() > 0) Mng_Audios.instance.OneShotAudio("Sounds/40_Play/WaveSound/PowerUp1", false);
                    }
                }
                else if (this.TouchRate >= SecondPowerTimeRate && (this.LastFullPowerState == (int)FullPowerState.Normal))
                {
                    this.LastFullPowerState = (int)FullPowerState.TwiceOrYellow;
                    if (GameManager.instance.OnBot.get() > 0) Mng_Audios.instance.OneShotAudio("Sounds/40_Play/WaveSound/PowerUp0", false);
                }
            }

            // Per-state looks. Normal dots pulse between 0.3 and 0.7 in scale, yellow dots between
            // 0.5 and 0.9, and red dots stay at 1. The gravity value passed to ShakeSoundBall is
            // 2, 4 or 6. The pulse PingPong(time × 20, 1) repeats every 0.1 s.
            ScreenRate = 1.0f;
            if (this.LastFullPowerState == (int)FullPowerState.Normal)
            {
                SpriteIndex = 0;
                TmpScale = Vector3.one * (0.3f + (Mathf.PingPong(Time.time * 20f, 1.0f)) * 0.4f);
                TmpGravityScale = 2.0f;
            }
            else if (this.LastFullPowerState == (int)FullPowerState.TwiceOrYellow)
            {
                SpriteIndex = 1; // Yellow
                TmpScale = Vector3.one * (0.5f + (Mathf.PingPong(Time.time * 20f, 1.0f)) * 0.4f);
                TmpGravityScale = 4.0f;
            }
            else
            {
                SpriteIndex = 2; // Red
                TmpScale = Vector3.one;
                TmpGravityScale = 6.0f;
            }
        }

        // Dot size and gravity both scale with the screen-resolution factor.
        TmpScale *= Mng_Resolution.ScreenRate;
        TmpGravityScale *= Mng_Resolution.ScreenRate;

        // Touch rings pulse between 0.8 and 1.0 in scale, with one cycle every 0.2 s. The rings
        // play the frame matching the current charge state.
        float TmpRate = Mathf.PingPong(Time.time * 2f, 0.2f);
        this.PS_TouchFirstIn.transform.localScale = Vector3.one * (0.8f + TmpRate) * ScreenRate;
        this.PS_TouchSecondIn.transform.localScale = this.PS_TouchFirstIn.transform.localScale;
        this.PS_TouchFirstIn.PlayAnim(this.LastFullPowerState);
        this.PS_TouchFirstOut.PlayAnim(this.LastFullPowerState);
        this.PS_TouchSecondIn.PlayAnim(this.LastFullPowerState);
        this.PS_TouchSecondOut.PlayAnim(this.LastFullPowerState);

        // Advances the iterator by each step and keeps a running total, so each dot's position is
        // the total distance walked so far.
        for (int i = 0; i < this.MaxCountOfDots; ++i)
        {
            PointOnPathThisFrame = (this.IntervalOfDottedLine - (DeltaPathDistancePerDot * i)) * Mng_Resolution.ScreenRate;
            PointOnPathLastFrame += PointOnPathThisFrame;

            this.Path_Iterator.Iterate(PointOnPathThisFrame);

            // Dots whose total distance reaches the curve length are parked and hidden, so a short
            // curve shows fewer dots.
            if (PointOnPathLastFrame < this.Path.Spline.Length)
            {
                if (this.PS_DottedLine[i].gameObject.activeInHierarchy == false)
                {
                    this.PS_DottedLine[i].gameObject.SetActive(true);
                }

                this.PS_DottedLine[i].PlayAnim(SpriteIndex);
                this.PS_DottedLine[i].transform.position = this.Path_Iterator.GetPosition();
                this.PS_DottedLine[i].transform.localScale = TmpScale;
            }
            else
            {
                this.PS_DottedLine[i].transform.position = this.HidePosDots;
                this.PS_DottedLine[i].gameObject.SetActive(false);
            }
        }

        // Only runs while GameManager reports OnBot above zero. SATI faces the other way when the
        // middle control point lies left of the screen centre, and the sound ball is shaken with
        // the current charge and gravity.
        if (GameManager.instance.OnBot.get() > 0)
        {
            if (this.Path.Spline.m_points[1].m_point.x < 0.0f)
            {
                SATIController.instance.skeletonSATI.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
            }
            else
            {
                SATIController.instance.skeletonSATI.transform.localEulerAngles = Vector3.zero;
            }
            Mng_Controller.instance.ShakeSoundBall(Path.Spline.m_points[0].m_point, true, this.TouchRate, TmpGravityScale); 
        }
    }

    /// <summary>
    /// Places the left thumb below its target. The new y is halfway between the target and the
    /// bottom edge, minus 0.05 of the screen height. For example, with a height of 720 and a target
    /// at y 288: (288 + 360) / 2 − 396 = −72.
    /// </summary>
    void SetLeftFingerPos(Vector3 TmpPos)
    {
        TmpPos.y += Screen.height*0.5f;
        TmpPos.y *= 0.5f;
        TmpPos.y -= Screen.height * 0.55f;
        this.animFingerLeft.transform.position = TmpPos;
    }

    /// <summary>
    /// Same vertical placement as the left thumb, applied to the right thumb.
    /// </summary>
    void SetRightFingerPos(Vector3 TmpPos)
    {
        TmpPos.y += Screen.height*0.5f;
        TmpPos.y *= 0.5f;
        TmpPos.y -= Screen.height * 0.55f;
        this.animFingerRight.transform.position = TmpPos;
    }

    /// <summary>
    /// Maps fractions of the screen to coordinates centred on the screen. For example, on 1280×720,
    /// (0.25, 0.75) becomes (−320, 180, 0) and (0.5, 0.5) becomes the origin.
    /// </summary>
    Vector3 GetScreenPos(float WidthRate, float HeightRate)
    {
        Vector3 TmpTargetPos = Vector3.zero;
        TmpTargetPos.x = (WidthRate - 0.5f) * Screen.width;
        TmpTargetPos.y = (HeightRate - 0.5f) * Screen.height;
        TmpTargetPos.z = 0.0f;
        return TmpTargetPos;
    }

    /// <summary>
    /// Creates the dialogue popup on first use and reuses it afterwards. Unity's null comparison
    /// treats a destroyed popup as null, so a new one is loaded if the old one was destroyed.
    /// </summary>
    public Popup_Dialogue GetPopupDialogue()
    {
        if (this.popup == null)
        {
            this.popup = (Instantiate(Resources.Load("Prefabs/40_Play/UI/Popup_Dialogue", typeof(Popup_Dialogue)), Vector3.zero, Quaternion.identity) as Popup_Dialogue);
        }

        return this.popup;
    }

    /// <summary>
    /// Keeps at most one tip on screen by destroying the previous tip before creating and showing a
    /// new one.
    /// </summary>
    public void ShowTip(string message, float AppearTime, float ShowTime)
    {
        if (this.popupTutoTip != null) Destroy(this.popupTutoTip.gameObject);
        this.popupTutoTip = (Popup_TutoTip)Instantiate(Resources.Load("Prefabs/40_Play/UI/Popup_TutoTip", typeof(Popup_TutoTip)), Vector3.zero, Quaternion.identity);
        this.popupTutoTip.Show(message, AppearTime, ShowTime);
    }

    /// <summary>
    /// Copies the seed and each score component from Mng_Score, so a later LoadScoreSeed can return
    /// the score to this point.
    /// </summary>
    void SaveScoreSeed()
    {
        this.defaultSeed = Mng_Score.instance.GettingSeed;
        this.DestroyScore = Mng_Score.instance.DestroyScore;
        this.ComboScore = Mng_Score.instance.ComboScore;
        this.ShakerScore = Mng_Score.instance.ShakerScore;
        this.DangerScore = Mng_Score.instance.DangerScore;
        this.EtcScore = Mng_Score.instance.EtcScore;
    }

    /// <summary>
    /// Switches off every active EatingItem it finds, writes back the values saved by
    /// SaveScoreSeed, and refreshes the seed and score displays.
    /// </summary>
    void LoadScoreSeed()
    {
        EatingItem[] items = FindObjectsOfType(typeof(EatingItem)) as EatingItem[];
        if (items != null)
        {
            for (int i = 0; i < items.Length; i++)
            {
                if (items[i].gameObject.activeInHierarchy) items[i].OffActive();
            }
        }

        Mng_Score.instance.GettingSeed = defaultSeed;
        Mng_Score.instance.DestroyScore = DestroyScore;
        Mng_Score.instance.ComboScore = ComboScore;
        Mng_Score.instance.ShakerScore = ShakerScore;
        Mng_Score.instance.DangerScore = DangerScore;
        Mng_Score.instance.EtcScore = EtcScore;

        Mng_Score.instance.RenewSeedUI();
        Mng_Score.instance.Update_Score();
    }

    /// <summary>
    /// Destroys the explanation objects of the health, wave and shield highlights, then destroys
    /// this tutorial object.
    /// </summary>
    public void Die()
    {
        if (this.Emphasis_Health.GO_Explanation != null) Destroy(this.Emphasis_Health.GO_Explanation);
        if (this.Emphasis_PrgWave.GO_Explanation != null) Destroy(this.Emphasis_PrgWave.GO_Explanation);
        if (this.Emphasis_Shield.GO_Explanation != null) Destroy(this.Emphasis_Shield.GO_Explanation);
        Destroy(gameObject);
    }
}
