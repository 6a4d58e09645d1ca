/*
 * Shared base for timed shaker items: a progress icon, a single active item per type, and
 * teardown. Subclasses call ShowUI and RemoveSameWeapon when they start, SetPrgBar every step, and
 * Die (directly or via ReserveDie) at the end. Die calls DieListener just before destroying the
 * object, so subclasses undo their effects there.
 */
using UnityEngine;

public class ShakerParent : MonoBehaviour
{
    public ShakerType shakerType;
    /// <summary>
    /// Full duration; EndTime is the PlayTime at which the item expires.
    /// </summary>
    public float LastTime;

    public float EndTime;

    UI_Item ui;

    protected void ShowUI()
    {
        // Uses the first icon slot that has no child. If every slot is taken, no icon is made and
        // the bar calls do nothing.
        for (int i = 0; i < Spawner_Enemies.instance.Tf_ItemIconPos.Length; i++)
        {
            if (Spawner_Enemies.instance.Tf_ItemIconPos[i].childCount == 0)
            {
                Vector3 TmpPos = Spawner_Enemies.instance.Tf_ItemIconPos[i].position;
                ui = (UI_Item)Instantiate(Resources.Load("Prefabs/40_Play/Text/UI_Item", typeof(UI_Item)), TmpPos, Quaternion.identity);

                if (ui != null)
                {
                    ui.transform.parent = Spawner_Enemies.instance.Tf_ItemIconPos[i];
                    ui.Init(shakerType);
                }

                break;
            }
        }
    }

    protected void RemoveSameWeapon()
    {
        // Keeps a single item per shaker type active: others of the same type are killed, this one
        // is skipped.
        ShakerParent[] arrSP = FindObjectsOfType(typeof(ShakerParent)) as ShakerParent[];
        if (arrSP != null)
        {
            for (int i = 0; i < arrSP.Length; i++)
            {
                if (arrSP[i].shakerType == this.shakerType)
                {
                    if (arrSP[i] != this)
                    {
                        arrSP[i].Die();
                    }
                }
            }
        }
    }

    protected void SetPrgBar()
    {
        if (ui != null)
        {
            // Remaining fraction of the duration: LastTime 10, EndTime 30 and PlayTime 25 give
            // 0.5.
            ui.SetPrg((EndTime - Mng_Timer.PlayTime) / LastTime);
        }
    }

    protected void ScaleTo(Vector3 From, Vector3 To, float AnimTime)
    {
        transform.localScale = From;
        iTween.ScaleTo(gameObject, iTween.Hash("scale", To, "time", AnimTime, "easeType", "easeOutBack"));
    }

    protected void ReserveDie(float TmpTime)
    {
        // Invoke calls Die by name, so the method must keep that name.
        Invoke("Die", TmpTime);
    }

    public void Die()
    {
        if (ui != null)
        {
            ui.SetPrg(0);
            ui.Hide();
        }

        DieListener();
        Destroy(gameObject);
    }

    public virtual void DieListener()
    {

    }
}
