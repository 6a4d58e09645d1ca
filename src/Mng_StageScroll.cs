/*
 * Animates the stage-select screen as the episode scroll list moves. Sea colours blend between
 * stages, edge grass objects swing out and back, and the title text and Spine animations switch to
 * the stage nearer the scroll position. Start scales the list's visible area and gathers the grass
 * children in numeric order along with their starting positions. StartScroll and EndScroll turn
 * the per-frame StageUpdate on and off. The Inspector percentages split the 0 to 1 scroll position
 * into stage ranges and three transition bands: visuals blend inside a band, and after leaving
 * one, InitEpisode snaps them to a single episode's state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Mng_StageScroll : MonoBehaviour
{
    #region private field
    /// <summary>
    /// Counts frames spent in the first transition band; only StageUpdate increments it.
    /// </summary>
    private int m_frameCount;
    /// <summary>
    /// Set by StartScroll and cleared by EndScroll; while false, Update skips all scroll-driven
    /// changes.
    /// </summary>
    private bool m_isStage;
    #endregion private field

    #region Singleton Instance

    private static Mng_StageScroll _instance;
    public static Mng_StageScroll Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(Mng_StageScroll)) as Mng_StageScroll;
            }
            return _instance;
        }
    }
    #endregion Singleton Instance

    #region inspector field
    public UIScrollList ScList_Episode;

    /// <summary>
    /// Colour pairs per stage; StageUpdate blends from one stage's pair to the next across each
    /// transition band.
    /// </summary>
    public Color Stage01SeaColor;
    public Color Stage01SeaGraColor;
    public Color Stage02SeaColor;
    public Color Stage02SeaGraColor;
    public Color Stage03SeaColor;
    public Color Stage03SeaGraColor;
    public Color StageCommingSoonSeaColor;
    public Color StageCommingSoonSeaGraColor;

    public PackedSprite Ps_Sea;
    public PackedSprite Ps_Sea_Gradation;

    public PackedSprite Ps_Title;
    public SpriteText Fnt_Title;
    public SpriteText Fnt_TitleNote;

    /// <summary>
    /// Scroll positions bounding each stage. The bands stage01End to stage02Start, stage02End to
    /// stage03Start and stage03End to 1 are the transitions. The blend formulas divide by each
    /// band's width, so each start must be greater than the end before it.
    /// </summary>
    public float stage01EndPercent;
    public float stage02StartPercent;
    public float stage02EndPercent;
    public float stage03StartPercent;
    public float stage03EndPercent;

    public GameObject Go_GrassesStage;

    public int animationMinimumFrameCount = 5;

    public float grassOutLimitAngle = 90f;
    public Vector2 grassOutLimitPosition = Vector2.zero;
    #endregion inspector field

    #region private field
    /// <summary>
    /// Grass objects sorted by their name number, with their starting world positions at the same
    /// indices. ChangeLeafCoroutine reads indices 0 to 6, so at least seven entries are needed.
    /// </summary>
    private List<GameObject> Grasses = new List<GameObject>();
    private List<Vector3> Grasses_Vector = new List<Vector3>();
    #endregion private field

    /// <summary>
    /// Set while scrolling inside a band. On the first frame outside one, InitEpisode is called and
    /// clears it, so the snap runs once per exit.
    /// </summary>
    private bool InitFlag = false;

    private IEnumerator Start()
    {
        // Scaling the viewable area by the resolution factors fits the list to the current screen.
        ScList_Episode.viewableArea.x *= ResolutionController.widthRevision;
        ScList_Episode.viewableArea.y *= ResolutionController.heightRevision;

        Ps_Sea.Color = Stage01SeaColor;
        Ps_Sea_Gradation.Color = Stage01SeaGraColor;

        Transform[] grasses = new Transform[Go_GrassesStage.transform.childCount];
        for (int i = 0; i < grasses.Length; ++i)
            grasses[i] = Go_GrassesStage.transform.GetChild(i).transform;


        // Sorting and recording happen only after this wait, so until then Grasses is empty.
        yield return new WaitForEndOfFrame();

        // Exchange sort on the integer after the second underscore in each name; a name like a_b_4
        // sorts by 4. A name with fewer than three parts, or a non-numeric third part, throws.
        for (int i = 0; i < grasses.Length; ++i)
        {
            for (int k = i; k < grasses.Length; ++k)
            {
                int Tranform1 = System.Int32.Parse(grasses[i].name.Split('_')[2]);
                int Tranform2 = System.Int32.Parse(grasses[k].name.Split('_')[2]);
                if (Tranform1 > Tranform2)
                {
                    Transform temp = grasses[i];
                    grasses[i] = grasses[k];
                    grasses[k] = temp;
                }
            }
            Grasses.Add(grasses[i].gameObject);
            // Positions are stored after sorting, so Grasses_Vector[i] belongs to Grasses[i];
            // InitEpisode and the leaf motion both offset from these.
            Grasses_Vector.Add(grasses[i].position);
        }
    }

    public void StartScroll()
    {
        m_isStage = true;
    }

    public void EndScroll()
    {
        m_isStage = false;
    }

    private void Update()
    {
        if (!m_isStage)
            return;

        StageUpdate();
    }

    private void StageUpdate()
    {
        // In the first band the magnification runs from 0 to 1. With stage01End 0.3 and
        // stage02Start 0.4, a scroll of 0.35 gives (0.35-0.3)/0.1 = 0.5, half-way between the
        // stage 1 and stage 2 colours.
        if (ScList_Episode.ScrollPosition >= stage01EndPercent && ScList_Episode.ScrollPosition < stage02StartPercent)
        {
            InitFlag = true;
            m_frameCount++;
            float _magnification = (ScList_Episode.ScrollPosition - stage01EndPercent) / (stage02StartPercent - stage01EndPercent);

            ColorChange(Stage01SeaColor, Stage02SeaColor, Ps_Sea, _magnification);
            ColorChange(Stage01SeaGraColor, Stage02SeaGraColor, Ps_Sea_Gradation, _magnification);

            ChangeLeaf(_magnification);

            Title_GrassChange(1, _magnification, stage01EndPercent, stage02StartPercent);
        }
        else if (ScList_Episode.ScrollPosition < stage01EndPercent && InitFlag == true)
        {
            // Scrolled back before the first band, so snap to episode 0.
            InitEpisode(0, false);
        }
        else if (ScList_Episode.ScrollPosition >= stage02StartPercent && ScList_Episode.ScrollPosition < stage02EndPercent && InitFlag == true)
        {
            // Scrolled forward into stage 2's own range, so snap to episode 1.
            InitEpisode(1, false);
        }

        // Each band has its own if chain, so every frame tests all three bands.
        if (ScList_Episode.ScrollPosition >= stage02EndPercent && ScList_Episode.ScrollPosition < stage03StartPercent)
        {
            InitFlag = true;
            float _magnification = (ScList_Episode.ScrollPosition - stage02EndPercent) / (stage03StartPercent - stage02EndPercent);

            ColorChange(Stage02SeaColor, Stage03SeaColor, Ps_Sea, _magnification);
            ColorChange(Stage02SeaGraColor, Stage03SeaGraColor, Ps_Sea_Gradation, _magnification);

            ChangeLeaf(_magnification);
            Title_GrassChange(2, _magnification, stage02EndPercent, stage03StartPercent);
        }
        else if (ScList_Episode.ScrollPosition < stage02EndPercent && ScList_Episode.ScrollPosition > stage02StartPercent && InitFlag == true)
        {
            // Inside stage 2's range from the second band's side, so snap to episode 1.
            InitEpisode(1, false);
        }
        else if (ScList_Episode.ScrollPosition >= stage03StartPercent && ScList_Episode.ScrollPosition < stage03EndPercent && InitFlag == true)
        {
            // Past the second band into stage 3's range, so snap to episode 2.
            InitEpisode(2, false);
        }

        if (ScList_Episode.ScrollPosition >= stage03EndPercent && ScList_Episode.ScrollPosition < 1)
        {
            InitFlag = true;
            float _magnification = (ScList_Episode.ScrollPosition - stage03EndPercent) / (1 - stage03EndPercent);

            ColorChange(Stage03SeaColor, StageCommingSoonSeaColor, Ps_Sea, _magnification);
            ColorChange(Stage03SeaGraColor, StageCommingSoonSeaGraColor, Ps_Sea_Gradation, _magnification);

            ChangeLeaf(_magnification);
            Title_GrassChange(3, _magnification, stage03EndPercent, 1f);
        }
        else if (ScList_Episode.ScrollPosition < stage03EndPercent && ScList_Episode.ScrollPosition > stage03StartPercent && InitFlag == true)
        {
            InitEpisode(2, false);
        }
        else if (ScList_Episode.ScrollPosition >= stage03EndPercent && InitFlag == true)
        {
            // Only a scroll of 1 or more reaches this branch, which snaps to the coming-soon
            // episode 3.
            InitEpisode(3, false);
        }
    }

    /// <summary>
    /// Sets the sea colours for one episode and, when isFirst is true, jumps the list to that
    /// episode's fixed scroll position. It then puts every grass back to its start position with no
    /// rotation. Each Spine skeleton restarts a looping animation named by the episode digit plus
    /// the skeleton's object name; episode 2 with skeleton Leaf gives 2Leaf. Numbers outside 0 to 3
    /// change no colours or text, but the grass is still reset.
    /// </summary>
    public void InitEpisode(int episodeNumber, bool isFirst)
    {
        InitFlag = false;
        switch (episodeNumber)
        {
            case 0:
                Ps_Sea.Color = Stage01SeaColor;
                Ps_Sea_Gradation.Color = Stage01SeaGraColor;
                if (isFirst)
                    ScList_Episode.ScrollPosition = 0;
                break;
            case 1:
                Ps_Sea.Color = Stage02SeaColor;
                Ps_Sea_Gradation.Color = Stage02SeaGraColor;
                if (isFirst)
                    ScList_Episode.ScrollPosition = 0.3337f;
                break;
            case 2:
                Ps_Sea.Color = Stage03SeaColor;
                Ps_Sea_Gradation.Color = Stage03SeaGraColor;
                if (isFirst)
                    ScList_Episode.ScrollPosition = 0.6739f;
                break;
            case 3:
                Ps_Sea.Color = StageCommingSoonSeaColor;
                Ps_Sea_Gradation.Color = StageCommingSoonSeaGraColor;
                if (isFirst)
                    ScList_Episode.ScrollPosition = 1;
                break;
        }

        System.Text.StringBuilder _builder = new System.Text.StringBuilder();
        for (int i = 0; i < Grasses.Count; ++i)
        {
            Grasses[i].transform.position = Grasses_Vector[i];
            Grasses[i].transform.rotation = Quaternion.Euler(Vector3.zero);

            SkeletonAnimation[] _skeleton =
                Grasses[i].GetComponentsInChildren<SkeletonAnimation>();

            for (int j = 0; j < _skeleton.Length; j++)
            {
                _builder.AppendFormat("{0}{1}", episodeNumber, _skeleton[j].name);
                _skeleton[j].state.SetAnimation(0, _builder.ToString(), true);
                // The builder is emptied after each use so the next name does not append to the
                // previous one.
                _builder.Remove(0, _builder.Length);
            }
        }

        // Full opacity, since the band fade may have left the title partly transparent.
        Ps_Title.Color = Color.white;
        Fnt_Title.Color = Color.white;
        Fnt_TitleNote.Color = Color.white;

        TitleFontChange(episodeNumber);
    }

    public void StageScrollPosition(float position)
    {
        ScList_Episode.ScrollPosition = position;
    }

    private void ColorChange(Color currentStageColor, Color nextStageColor, PackedSprite ColorObject, float magnification)
    {
        Color _color = ColorObject.Color;

        // Linear blend per channel, alpha included: magnification 0 gives the current colour, 1
        // gives the next, and 0.25 gives 75% current plus 25% next.
        _color = currentStageColor + (nextStageColor - currentStageColor) * magnification;

        ColorObject.Color = _color;
    }

    private void ChangeLeaf(float percent)
    {
        StartCoroutine(ChangeLeafCoroutine(percent));
    }

    /// <summary>
    /// After the end of the frame, moves the seven grass objects. Index 6 moves along Y without
    /// rotating, the others move along X and rotate, and indices 1, 2, 5 and 6 move the opposite
    /// way.
    /// </summary>
    private IEnumerator ChangeLeafCoroutine(float percent)
    {
        yield return new WaitForEndOfFrame();

        EdgeObjectsOutIn(Grasses[0], Grasses_Vector[0], percent, false, true, false);
        EdgeObjectsOutIn(Grasses[1], Grasses_Vector[1], percent, false, true, true);
        EdgeObjectsOutIn(Grasses[2], Grasses_Vector[2], percent, false, true, true);
        EdgeObjectsOutIn(Grasses[3], Grasses_Vector[3], percent, false, true, false);
        EdgeObjectsOutIn(Grasses[4], Grasses_Vector[4], percent, false, true, false);
        EdgeObjectsOutIn(Grasses[5], Grasses_Vector[5], percent, false, true, true);
        EdgeObjectsOutIn(Grasses[6], Grasses_Vector[6], percent, true, false, true);
    }

    private void EdgeObjectsOutIn(GameObject target, Vector3 baseVector, float magnification, bool isMovedY, bool isRotate, bool reverseMove)
    {
        // Folds the magnification into a triangle peaking at 0.5, so the offset is zero at both
        // band ends and largest in the middle. For example, 0.7 becomes 0.3, and the factor 0.3*2
        // = 0.6 times a grassOutLimitAngle of 90 gives a 54 degree Z rotation.
        if (magnification > 0.5f)
            magnification = 1f - magnification;

        float _rotation_Z = grassOutLimitAngle * magnification * 2f;
        float _movementX = grassOutLimitPosition.x * magnification * 2f;
        float _movementY = grassOutLimitPosition.y * magnification * 2f;

        if (isMovedY)
        {
            // Vertical movers reuse the X limit as their Y offset and ignore the Y limit.
            _movementY = _movementX;
            _movementX = 0f;
        }

        if (reverseMove)
        {
            _rotation_Z = -_rotation_Z;
            _movementX = -_movementX;
            _movementY = -_movementY;
        }

        // The position is recomputed from the stored base each time, so offsets never build up
        // between frames.
        target.transform.position = new Vector3(baseVector.x + _movementX, baseVector.y + _movementY, baseVector.z);

        if (isRotate)
        {
            Vector3 _rotation = new Vector3(target.transform.rotation.x, target.transform.rotation.y, _rotation_Z);
            target.transform.rotation = Quaternion.Euler(_rotation);
        }
    }

    private void Title_GrassChange(int stageIndex, float magnification, float currentStageEndPositionX, float nextStageStartPositionX)
    {
        // Midpoint of the band. Before it, the previous stage's title and animations show; from it
        // onward, the next stage's do.
        float _middlePositionX = currentStageEndPositionX + (nextStageStartPositionX - currentStageEndPositionX) / 2f;
        System.Text.StringBuilder _builder = new System.Text.StringBuilder();

        if (ScList_Episode.ScrollPosition < _middlePositionX)
        {
            TitleFontChange(stageIndex - 1);
            for (int i = 0; i < Grasses.Count; ++i)
            {
                SkeletonAnimation[] _skeleton =
                    Grasses[i].GetComponentsInChildren<SkeletonAnimation>();

                for (int j = 0; j < _skeleton.Length; j++)
                {
                    _builder.AppendFormat("{0}{1}", stageIndex - 1, _skeleton[j].name);
                    var _current = _skeleton[j].state.GetCurrent(0);
                    // Setting the animation only when the current one differs keeps a looping
                    // animation from restarting every frame.
                    if (_current == null || _current.Animation.Name != _builder.ToString())
                        _skeleton[j].state.SetAnimation(0, _builder.ToString(), true);
                    _builder.Remove(0, _builder.Length);
                }
            }
        }
        else
        {
            TitleFontChange(stageIndex);
            for (int i = 0; i < Grasses.Count; ++i)
            {
                SkeletonAnimation[] _skeleton =
                    Grasses[i].GetComponentsInChildren<SkeletonAnimation>();

                for (int j = 0; j < _skeleton.Length; j++)
                {
                    _builder.AppendFormat("{0}{1}", stageIndex, _skeleton[j].name);
                    var _current = _skeleton[j].state.GetCurrent(0);
                    if (_current == null || _current.Animation.Name != _builder.ToString())
                        _skeleton[j].state.SetAnimation(0, _builder.ToString(), true);
                    _builder.Remove(0, _builder.Length);
                }
            }
        }

        // Title alpha follows the same triangle: 1 at the band ends and 0 in the middle, so
        // magnification 0.25 gives alpha 0.5. The text swap at the midpoint therefore happens
        // while the title is invisible.
        if (magnification > 0.5f)
            magnification = 1f - magnification;

        Color _titleColor = Ps_Title.Color;

        _titleColor.a = 1f - magnification * 2f;

        Ps_Title.Color = _titleColor;
        Fnt_Title.Color = _titleColor;
        Fnt_TitleNote.Color = _titleColor;
    }

    /// <summary>
    /// Only indices 0 to 3 have localization keys; any other index leaves the current text
    /// unchanged.
    /// </summary>
    private void TitleFontChange(int stageIndex)
    {
        switch (stageIndex)
        {
            case 0:
                Fnt_Title.Text = Localization.instance.Get("MainTitle00");
                Fnt_TitleNote.Text = Localization.instance.Get("MainTitleNote00");
                break;
            case 1:
                Fnt_Title.Text = Localization.instance.Get("MainTitle01");
                Fnt_TitleNote.Text = Localization.instance.Get("MainTitleNote01");
                break;
            case 2:
                Fnt_Title.Text = Localization.instance.Get("MainTitle02");
                Fnt_TitleNote.Text = Localization.instance.Get("MainTitleNote02");
                break;
            case 3:
                Fnt_Title.Text = Localization.instance.Get("MainTitle03");
                Fnt_TitleNote.Text = Localization.instance.Get("MainTitleNote03");
                break;
        }
    }
}
