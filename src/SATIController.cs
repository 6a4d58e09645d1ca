/*
 * Drives the SATI skeleton, its pets and a flag skeleton that is shown while the SATI is away.
 * AppearSATI loads the SATI prefab on first use, retires the flag and plays the appear animations.
 * DisappearSATI plays the reverse and brings the flag back. Both coroutines share the OnAnim flag,
 * so one waits while the other runs, and AppearedSATI becomes true only after an appear animation
 * finishes.
 */
using UnityEngine;
using System.Collections;

public class SATIController : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it stays null until a controller wakes up.
    /// </summary>
    public static Transform Tf_SATI; // SATI 하위에 Pet 태그가 있는지 서칭하기 위하여

    public AIPet[] aiPets = null;

    public SkeletonSATI skeletonSATI;
    public SkeletonFlag skeletonFlag;

    public bool AppearedSATI = false; // 세이트가 다 나왔는지 체크용

    private static SATIController s_Instance = null;
    /// <summary>
    /// Found with FindObjectOfType on first access and then cached. It returns null when no
    /// controller is in the scene, and in that case the next access searches again.
    /// </summary>
    public static SATIController instance
    {
        get
        {
            if (s_Instance == null)
                s_Instance = FindObjectOfType(typeof(SATIController)) as SATIController;
            return s_Instance;
        }
    }

    /// <summary>
    /// The flag starts hidden, which lets the first DisappearSATI call go ahead.
    /// </summary>
    void Awake()
    {
        this.skeletonFlag.gameObject.SetActive(false);
        Tf_SATI = this.transform;
    }

    /// <summary>
    /// Works in two passes: it counts the non-null pets with Inited set, then copies them into an
    /// array of exactly that size. Example: [A inited, null, B not inited] gives [A]. With a null
    /// input or no inited pet, the previous aiPets is kept.
    /// </summary>
    public void SetAIPet(AIPet[] TmpAIPets)
    {
        int count = 0;
        if (TmpAIPets != null)
        {
            for (int i = 0; i < TmpAIPets.Length; i++)
                if (TmpAIPets[i] != null && TmpAIPets[i].Inited)
                    count++;

            if (count > 0)
            {
                this.aiPets = new AIPet[count];
                count = 0;
                for (int i = 0; i < TmpAIPets.Length; i++)
                {
                    if (TmpAIPets[i] != null && TmpAIPets[i].Inited)
                    {
                        this.aiPets[count] = TmpAIPets[i];
                        count++;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Requires skeletonSATI, which AppearSATI creates when it is not already set.
    /// </summary>
    public Vector3 GetSATIPos()
    {
        return this.skeletonSATI.transform.position;
    }

    public void PlayAnim_Idle()
    {
        if (this.skeletonSATI != null)
        {
            this.skeletonSATI.Idle();
        }

        if (this.aiPets != null)
        {
            for (int i = 0; i < this.aiPets.Length; i++)
            {
                if (this.aiPets[i] != null)
                {
                    this.aiPets[i].petController.PlayAnim_Idle();
                }
            }
        }
    }

    public void PlayAnim_AttackReady()
    {
        if (this.skeletonSATI != null)
        {
            this.skeletonSATI.AttackReady();
        }

        if (this.aiPets != null)
        {
            for (int i = 0; i < this.aiPets.Length; i++)
            {
                if (this.aiPets[i] != null)
                {
                    this.aiPets[i].petController.PlayAnim_AttackReady();
                }
            }
        }
    }

    /// <summary>
    /// The skeleton plays its fire animation, but each pet is put back into its idle animation.
    /// </summary>
    public void PlayAnim_Fire()
    {
        if (this.skeletonSATI != null)
        {
            this.skeletonSATI.Fire();
        }

        if (this.aiPets != null)
        {
            for (int i = 0; i < this.aiPets.Length; i++)
            {
                if (this.aiPets[i] != null)
                {
                    this.aiPets[i].petController.PlayAnim_Idle();
                }
            }
        }
    }

    /// <summary>
    /// True while an appear or disappear sequence runs. Each sequence polls it every fixed step
    /// before starting and clears it when it ends.
    /// </summary>
    private bool OnAnim = false;

    public void AppearSATI(int SATIType)
    {
        StartCoroutine(AppearSATIInCoroutine(SATIType));
    }

    IEnumerator AppearSATIInCoroutine(int SATIType)
    {
        while (true)
        {
            if (!this.OnAnim)
                break;

            yield return new WaitForFixedUpdate();
        }

        this.OnAnim = true;
        this.AppearedSATI = false;

        // The prefab is loaded only when no skeleton exists, so a later call with a different
        // SATIType reuses the current skeleton.
        if (this.skeletonSATI == null)
        {
            this.skeletonSATI = (SkeletonSATI)Instantiate(Resources.Load("Prefabs/40_Play/SATIs/SATI" + SATIType, typeof(SkeletonSATI)), this.transform.position, Quaternion.identity);
            this.skeletonSATI.transform.parent = this.transform;
            this.skeletonSATI.transform.localPosition = new Vector3(0f, 0f, -2f);
            this.skeletonSATI.transform.localScale = Vector3.one;
            this.skeletonSATI.transform.localEulerAngles = Vector3.zero;

            this.skeletonFlag.gameObject.SetActive(false);
        }

        this.skeletonSATI.gameObject.SetActive(false);

        if (this.skeletonFlag.gameObject.activeInHierarchy == true)
        {
            this.skeletonFlag.Disappear();

            // Adds a 0.2-second margin past the end of the animation before the flag is hidden.
            yield return new WaitForSeconds(this.skeletonFlag.GetAnimEndTime() + 0.2f);

            this.skeletonFlag.gameObject.SetActive(false);
        }

        if (this.skeletonSATI != null)
        {
            this.skeletonSATI.gameObject.SetActive(true);
            this.skeletonSATI.Appear();

            if (this.aiPets != null)
            {
                for (int i = 0; i < this.aiPets.Length; i++)
                {
                    if (this.aiPets[i] != null)
                    {
                        this.aiPets[i].petController.AppearPet();
                    }
                }
            }

            yield return new WaitForSeconds(this.skeletonSATI.GetAnimEndTime() + 0.2f);

            this.AppearedSATI = true;
        }

        this.OnAnim = false;
    }

    public void DisappearSATI()
    {
        // Starts only while the flag is hidden; if the flag is already showing, the call does
        // nothing.
        if (this.skeletonFlag.gameObject.activeInHierarchy == false)
        {
            StartCoroutine(DisappearSATIInCoroutine());
        }
    }
    IEnumerator DisappearSATIInCoroutine()
    {
        while (true)
        {
            if (!this.OnAnim)
                break;

            yield return new WaitForFixedUpdate();
        }

        this.AppearedSATI = false;
        this.OnAnim = true;

        if (this.skeletonSATI != null)
        {
            this.skeletonSATI.Disappear();

            if (this.aiPets != null)
            {
                for (int i = 0; i < this.aiPets.Length; i++)
                {
                    if (this.aiPets[i] != null)
                    {
                        this.aiPets[i].petController.DisappearPet();
                    }
                }
            }

            yield return new WaitForSeconds(this.skeletonSATI.GetAnimEndTime() + 0.2f);
        }

        // The SATI skeleton stays active after its disappear animation; the next AppearSATI
        // deactivates it and then reactivates it.
        this.skeletonFlag.gameObject.SetActive(true);
        this.skeletonFlag.Appear();

        yield return new WaitForSeconds(this.skeletonFlag.GetAnimEndTime());

        this.OnAnim = false;
    }
}
