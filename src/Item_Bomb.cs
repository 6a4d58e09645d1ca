/*
 * Moves a bomb along a curved path across the screen, then blasts nearby enemies and returns
 * itself to an idle, hidden state for reuse. Init opens a score combo, builds a three-point spline
 * from the bomb's position, over the centre line, to the mirrored x, and picks a stop point on the
 * far side. FixedUpdate speeds the bomb up along the spline until it crosses that point, then Die
 * runs Fire once, closes the combo and plays the explosion before OffActive parks and deactivates
 * the object. The path object is detached while the bomb flies and reattached in OffActive.
 */
using UnityEngine;
using System.Collections;

public class Item_Bomb : MonoBehaviour
{
    public SkeletonAnimation anim;
    public BezierSplineComponent Path;
    /// <summary>
    /// Walks the spline by distance; CreatePath must run before FixedUpdate uses it.
    /// </summary>
    BaseSpline.SplineIterator Path_Iterator;
    public float MovingSpeed;
    public float Accelerate;
    float TmpMovingSpeed;
    bool Dead;
    public int Direction;
    public float TargetXPos;
    /// <summary>
    /// Key of the score combo opened in Init; Fire adds to it and Die closes it.
    /// </summary>
    int ComboIndex;

    public void Init(int TmpComboIndex)
    {
        ComboIndex = TmpComboIndex;

        Mng_Score.instance.CreateSATICombo(ComboIndex, true);

        Dead = false;

        CreatePath();

        anim.state.ClearTracks();
        anim.state.SetAnimation(0, "idle", true);

        TmpMovingSpeed = MovingSpeed;

        // A bomb right of centre flies left and stops at 15–35% of the screen width. With width
        // 1000 the stop is between -350 and -150.
        if (transform.position.x > 0)
        {
            Direction = 1;
            TargetXPos = (Random.Range(0.15f, 0.35f) - 0.5f) * Screen.width;
        }
        else
        {
            Direction = -1;
            TargetXPos = (Random.Range(0.65f, 0.85f) - 0.5f) * Screen.width;
        }
    }
    void CreatePath()
    {
        // The path is detached and placed at the origin so its points stay put in world space
        // while the bomb, its usual parent, moves along it.
        Path.transform.parent = null;
        Path.transform.position = Vector3.zero;

        Path_Iterator = Path.Spline.GetIterator();
        Path_Iterator.SetTransform(Path.transform);

        Path.Spline.m_points[0].m_point = transform.position;

        // The middle point sits at x 0, 50 to 99 units above the start, since the int overload
        // excludes the upper bound. This gives an arc.
        Path.Spline.m_points[1].m_point = new Vector3(0, transform.position.y + Random.Range(50, 100), 0);

        Path.Spline.m_points[2].m_point = transform.position;
        // The end point mirrors the start across x = 0.
        Path.Spline.m_points[2].m_point.x *= -1;

        Path.Spline.Build();

        Path_Iterator.SetOffset(0);
    }


    void FixedUpdate()
    {
        if (Dead) return;

        // Speed grows by Accelerate per second, so the step along the path gets longer each frame.
        TmpMovingSpeed += Time.deltaTime * Accelerate;

        if (Path != null && Path_Iterator != null)
        {

            Path_Iterator.Iterate(TmpMovingSpeed * Time.deltaTime * Mng_Resolution.ScreenRate);
            transform.position = Path_Iterator.GetPosition();

            // The stop test depends on the side set in Init: a bomb moving left dies once x drops
            // below TargetXPos.
            if (Direction > 0)
            {
                if (transform.position.x < TargetXPos) Die();
            }
            else
            {
                if (transform.position.x > TargetXPos) Die();
            }
        }
    }

    void Die()
    {
        // The guard keeps the blast and combo teardown from running twice.
        if (Dead) return;
        Dead = true;

        // The blast deals damage only during play. The explosion animation and cleanup still run.
        if (GameManager.gameState == GameState.Play)
            Fire();

        Mng_Score.instance.DestroySATICombo(ComboIndex);
        StartCoroutine(DieInCoroutine());
    }

    IEnumerator DieInCoroutine()
    {
        anim.state.ClearTracks();
        anim.state.SetAnimation(0, "explosion", false);

        // Waits for the length of the explosion animation before hiding the object.
        yield return new WaitForSeconds(anim.state.GetCurrent(0).EndTime);

        OffActive();
    }
    void Fire()
    {
        ShakeCamera shakeCamera = null;
        shakeCamera = FindObjectOfType(typeof(ShakeCamera)) as ShakeCamera;

        if (shakeCamera != null)
        {
            shakeCamera.SetOption(8, 20);
            shakeCamera.StartShake(1);
        }

        // The blast radius is scaled by the screen rate, like the other on-screen distances.
        float Distance = CVLevel.Item_Bomb_Distance * Mng_Resolution.ScreenRate;

        GameObject goEffect = (GameObject)Instantiate(Resources.Load("Prefabs/40_Play/Effects/Effect_PetBoom"), transform.position, Quaternion.identity);

        if (goEffect != null)
        {
            float bombEffectOriginRadius = 100f;
            // The effect prefab is built for a 100-unit radius. A distance of 250 gives a scale of
            // 2.5.
            goEffect.transform.localScale = Vector3.one * (Distance / (bombEffectOriginRadius));      
            // Picks one of three bomb sounds, index 0 to 2.
            int bombSoundIndex = Random.Range(0,3);
            Mng_Audios.instance.OneShotAudio(Mng_Text.CombineString(new string[] { "Sounds/40_Play/Item/Bomb", bombSoundIndex.ToString() }), false);
        }

        EnemiesBaseAI[] ebaArr = FindObjectsOfType(typeof(EnemiesBaseAI)) as EnemiesBaseAI[];

        if (ebaArr != null && ebaArr.Length > 0)
        {
            for (int i = 0; i < ebaArr.Length; i++)
            {
                if (Vector3.Distance(transform.position, ebaArr[i].transform.position) < Distance)
                {
                    if (!ebaArr[i].Dead)
                    {
                        // Turns the bomb toward each enemy it hits, so the rotation passed to
                        // OnDamage points at that enemy.
                        FrequencyFunction.LookAtTarget(transform, ebaArr[i].transform.position);

                        float TempRate = 0;

                        switch (ebaArr[i].getCategory())
                        {
                            case EnemyCategory.Normal:
                                TempRate = CVLevel.Item_Bomb_DamageRateNormalEnemy;
                                break;
                            case EnemyCategory.DropShip:
                                TempRate = CVLevel.Item_Bomb_DamageRateDropship;
                                break;
                            case EnemyCategory.Boss:
                                TempRate = CVLevel.Item_Bomb_DamageRateBoss;
                                break;
                        }
                        // Damage is a share of the enemy's full life: a rate of 0.5 removes half
                        // of TotalLife. A category with no case keeps a rate of 0.
                        float TempDamage = TempRate * ebaArr[i].TotalLife;//컨피그... 
                        ebaArr[i].OnDamage(TempDamage, transform.position, transform.rotation, true, false);

                        if(ebaArr[i].IsAvailableUpCombo())
                        {
                            Mng_Score.instance.AddSATICombo(ComboIndex, ebaArr[i].GetScore());
                        }

                    }
                }
            }
        }
    }

    public void OnActive()
    {
        gameObject.SetActive(true);
    }

    public void OffActive()
    {
        // Parks the object far off-screen and reattaches the path, so the pooled bomb and its
        // spline stay together.
        transform.position = new Vector3(0, 5000, 0);
        transform.rotation = Quaternion.identity;

        Path.transform.parent = transform;
        Path.transform.localPosition = Vector3.zero;

        gameObject.SetActive(false);
    }
}
