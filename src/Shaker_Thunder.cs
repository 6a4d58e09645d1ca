/*
 * Lightning bolt that jumps from its position to the farthest living enemy, then to the next
 * farthest from there. Each jump uses up one of RemainCount. When the count runs out or no living
 * enemy is left, the bolt aims at a spawn position at the left or right edge and flies straight
 * until it leaves the screen, leaving its particles behind briefly.
 */
using UnityEngine;

public class Shaker_Thunder : MonoBehaviour
{
    int RemainCount;
    float MovingSpeed;
    Vector3 StartingPos;
    Vector3 Direction;
    float Distance;

    public GameObject GO_Particles;

    public void Init()
    {
        FindNextTarget();
    }

    void FindNextTarget()
    {
        // Each retarget uses up one jump. At zero or below, FixedUpdate switches to flying
        // straight off-screen.
        RemainCount--;

        StartingPos = transform.position;

        Vector3 FarPos = GetFarEnemyPos();
        //가장 머니.... 없으면 새로운 스폰. 
        //적이 하나도 없어도 벽에 부딪혀라....
        if (FarPos == transform.position)
        {
            RemainCount = 0;
            FarPos = Spawner_Enemies.instance.GetRandomSpawnPosAtLeftOrRight(1.5f, 0f, 1f);
        }

        Direction = (FarPos - StartingPos).normalized;
        // Distance from the jump's start. FixedUpdate compares travel against it to know when the
        // target is reached.
        Distance = Vector3.Distance(StartingPos, FarPos);


        Mng_Audios.instance.OneShotAudio("Sounds/40_Play/Shaker/Thunder", false);
    }


    void FixedUpdate()
    {
        if (RemainCount > 0)
        {
            // Arrival is judged by distance travelled from StartingPos, so a moving target is not
            // followed.
            if (Vector3.Distance(transform.position, StartingPos) < Distance)
            {
                transform.Translate(Direction * MovingSpeed * Time.deltaTime);
            }
            else
            {
                FindNextTarget();
            }
        }
        else
        {
            transform.Translate(Direction * MovingSpeed * Time.deltaTime);

            if (Mng_Resolution.CheckOut(transform.position, 1.5f))
            {
                Die();
            }
        }
    }

    Vector3 GetFarEnemyPos()
    {
        //스소로가 가장 멀면.... 스폰

        Vector3 ReturnValue = transform.position;

        EnemiesBaseAI[] eba = FindObjectsOfType(typeof(EnemiesBaseAI)) as EnemiesBaseAI[];

        if (eba != null && eba.Length > 0)
        {
            // The first living enemy seeds the search so dead ones never serve as the starting
            // candidate.
            int livingIndex = -1;
            for (int i = 0; i < eba.Length; i++)
            {
                if (!eba[i].Dead)
                {
                    livingIndex = i;
                    break;
                }
            }

            if (livingIndex >= 0)
            {
                ReturnValue = eba[livingIndex].transform.position;
                float TmpDistance = Vector3.Distance(transform.position, ReturnValue);

                for (int i = 0; i < eba.Length; i++)
                {
                    // Keeps the farthest living enemy: at distances 3, 8 and 5 the one at 8 wins.
                    if (!eba[i].Dead && TmpDistance < Vector3.Distance(transform.position, eba[i].transform.position))
                    {
                        ReturnValue = eba[i].transform.position;
                        TmpDistance = Vector3.Distance(transform.position, eba[i].transform.position);
                    }
                }
            }
        }
        else
        {
            // With no enemies at all and no jumps left, any point on screen is returned instead of
            // the bolt's own position.
            if (RemainCount <= 0)
            {
                //그런데 웬만하면 잘 안 일어날걸여?
                ReturnValue = Spawner_Enemies.instance.GetRandomPosInScreen(0, 1, 0, 1);
            }
        }

        // Flattened to z 0 so direction and distance stay in the play plane.
        ReturnValue.z = 0;

        return ReturnValue;
    }

    void OnTriggerEnter(Collider other)
    {
        if (GameManager.gameState != GameState.Play) return;

        if (other.CompareTag("Enemies"))
        {
            EnemiesBaseAI eba = other.GetComponent<EnemiesBaseAI>();

            if (eba != null && !eba.Dead)
            {
                //조금만 데미지 입히기
                float LifeRate = 0;
                float Damage = LifeRate * eba.TotalLife;
                eba.OnDamage(Damage, transform.position, transform.rotation, false, false);
            }
        }
        else if (other.CompareTag("BlackHole"))
        {
            BlackHallCollider bhc = other.GetComponent<BlackHallCollider>();

            if (bhc != null && bhc.OnCollider)
            {
                bhc.SuckObject(gameObject);

                //다시 안 먹힘....
                Destroy(this);
            }
        }
    }
    void Die()
    {
        //파티클도 죽일까... ㅋ
        if (GO_Particles != null)
        {
            // The particles are detached so they outlive the bolt for 1 s and fade out instead of
            // vanishing at once.
            GO_Particles.transform.parent = null;
            Destroy(GO_Particles, 1);
        }
        Destroy(gameObject);
    }
}
