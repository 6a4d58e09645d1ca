/*
 * Moves a star fruit along a four-point spline. It stays untouchable at reduced speed until it
 * drops below the spline's lowest point, then turns solid at full speed. It dies when it climbs
 * back above its start height. The spline object is detached to world space at the origin, so its
 * points are world positions, and DieListener destroys it separately. Each fixed step advances the
 * iterator and then aims MoveToTargetPos at the iterator's position.
 */
using UnityEngine;

//원형 궤도를 돌고있는 과일
public class Enemies_StarFruit : EnemiesBaseAI
{
    public BezierSplineComponent Path;
    BaseSpline.SplineIterator Path_Iterator;
    float OriginSpeed;

    bool OnAppear = false;

    void Start()
    {
        // The fruit starts untouchable, and the collider is switched on again only in FixedUpdate.
        if (collider != null)
        {
            collider.enabled = false;
        }

        OriginSpeed = MovingSpeed;
        MovingSpeed *= CVEnemies.StartFruit_BackSpeedRate;

        // The spline is detached so that the fruit's own movement does not carry the path along.
        Path.transform.parent = null;
        Path.transform.position = Vector3.zero;

        Path_Iterator = Path.Spline.GetIterator();
        Path_Iterator.SetTransform(Path.transform);

        CreatePath();

        skeletonEnemy.CustomAnim("star_back_idle", true);
    }

    //CW or CCW
    void CreatePath()
    {
        //0. 나가기 전 포지션
        Path.Spline.m_points[0].m_point = TfMy.position;

        //1
        Path.Spline.m_points[1].m_point = Path.Spline.m_points[0].m_point;
        Path.Spline.m_points[1].m_point.x = 0f;

        //2. 원 그리기
        Path.Spline.m_points[2].m_point = TfMy.position;
        // Point 2 mirrors the start x and drops it by a random width: starting at (400, 300) with
        // a width of 200 gives (-400, 100).
        Path.Spline.m_points[2].m_point.x *= -1f;
        Path.Spline.m_points[2].m_point.y -= Random.Range(CVEnemies.StartFruit_CircleMinWidth, CVEnemies.StartFruit_CircleMaxWidth) * Mng_Resolution.ScreenRate;

        //3
        Path.Spline.m_points[3].m_point = Path.Spline.m_points[2].m_point;
        Path.Spline.m_points[3].m_point.x = 0f;

        // The spline is rebuilt after its points are edited, so the iterator follows the new
        // points.
        Path.Spline.Build();

        Path_Iterator.SetOffset(0);
        // Advances one step at the slowed speed, so the first target is not the fruit's own
        // position.
        Path_Iterator.Iterate(MovingSpeed * Time.deltaTime * Mng_Timer.TimeScale);

        SetMovingDirection(Path_Iterator.GetPosition());
    }

    void FixedUpdate()
    {
        // Unlike the other enemies, this one does not return early on a disabled collider, because
        // the approach phase runs while the collider is off.
        if (IsMoving)
        {
            Path_Iterator.Iterate(MovingSpeed * Time.deltaTime * Mng_Timer.TimeScale);

            SetMovingDirection(Path_Iterator.GetPosition());

            MoveToTargetPos();

            if (!OnAppear)
            {
                //현재의 높이가 제일 아래 Path의 Height보다 낮으면, Appear하고 Enable Collider 
                if (transform.position.y < Path.Spline.m_points[2].m_point.y)
                {
                    // Resets the skeleton's local offset when the fruit appears.
                    skeletonEnemy.transform.localPosition = Vector3.zero;
                    MovingSpeed = OriginSpeed;
                    OnAppear = true;
                    collider.enabled = true;

                    BeMoving();
                }
            }
            else
            {
                if (!collider.enabled)
                {
                    return;
                }

                // Point 0 is the spawn position, so rising past it again ends the fruit silently.
                if (transform.position.y > Path.Spline.m_points[0].m_point.y)
                {
                    Die(0f);
                }
            }
        }
        else
        {
            WaitInAttack();
        }

        CheckDamagedState();
    }

    public override void DieListener()
    {
        Mng_Audios.instance.OneShotAudio("Sounds/40_Play/BigGoldenAppleDie", false);

        // The path is no longer a child of the fruit, so it has to be destroyed here; otherwise it
        // would remain in the scene.
        if (Path.gameObject != null)
            Destroy(Path.gameObject);
    }
}
