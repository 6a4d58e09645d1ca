/*
 * Plays Spine animations for one enemy by turning its enemy type and a damage stage into an
 * animation name, then setting that name on track 0 of the assigned SkeletonAnimation, which
 * replaces whatever track 0 was playing. Each action (Idle, Iced, Stunned, Die) has two overloads.
 * The overload that takes specialState handles only Pineapple, and the other overload has no
 * Pineapple case, so a caller must choose the overload that matches the type or no new animation
 * starts. Every action first passes through CheckAnimData and returns quietly when there is no
 * usable skeleton data. SetSkin applies a skin chosen by an external lookup, and GetAnimEndTime
 * reads back the entry currently on track 0.
 */
using UnityEngine;
using Spine.Unity;
using Spine;
using System;

/// <summary>
/// 과일 관리해주는 컴포넌트
/// </summary>

public class SkeletonEnemies : MonoBehaviour
{
    /// <summary>
    /// The Spine renderer that every method drives on track 0 and that SetSkin reskins.
    /// CheckAnimData treats a null reference, or one without a skeletonDataAsset, as having nothing
    /// to animate.
    /// </summary>
    public SkeletonAnimation anim;

    /// <summary>
    /// Chooses the skin for the given enemy type, episode and stage through CVSkeleton.GetSkinIndex
    /// and applies it. A null or empty result leaves the current skin in place. Unlike the
    /// animation methods, this method does not go through CheckAnimData, so anim and its skeleton
    /// must already exist when it is called.
    /// </summary>
    public void SetSkin(EnemiesType enemyType, int EpisodeIndex, int StageIndex)
    {
        // GetSkinIndex receives all three values, and its result is used directly as the skin name
        // passed to Skeleton.SetSkin.
        string Skins = CVSkeleton.GetSkinIndex(enemyType, EpisodeIndex, StageIndex);

        // Skipping a null or empty result keeps the skin chosen earlier instead of passing an
        // empty name to the skeleton.
        if (!String.IsNullOrEmpty(Skins))
        {
            // Resets every slot to its setup-pose attachment and color before the skin changes, so
            // the switch starts from setup-pose slot state rather than from whatever an animation
            // last set.
            this.anim.skeleton.SetSlotsToSetupPose();
            // Spine looks the skin up by name in the skeleton data and throws when no skin has
            // that name, so GetSkinIndex must return names the data defines.
            this.anim.skeleton.SetSkin(Skins);
        }
    }

    /// <summary>
    /// Gate used by each animation method. It returns false when anim is unassigned or has no
    /// skeletonDataAsset, so callers return early, or GetAnimEndTime returns 0, instead of touching
    /// anim.state.
    /// </summary>
    private bool CheckAnimData()
    {
        // Boodle starts true, and either failing test below clears it.
        bool Boodle = true;

        // anim is tested for null first, so skeletonDataAsset is read only on an existing
        // component.
        if (anim == null)
        {
            Boodle = false;
        }
        else
        {
            if (anim.skeletonDataAsset == null)
                Boodle = false;
        }

        return Boodle;
    }

    /// <summary>
    /// Pineapple-only overload. specialState picks one of three animation families (0, 1 or 2), and
    /// HPState picks one of four stages inside that family: idle at 0, damage at 1 to 3. For
    /// example, specialState 1 with HPState 2 plays pine_damage_12. Every choice loops. Any other
    /// enemy type, or a specialState or HPState outside those ranges, starts nothing and leaves the
    /// current animation running.
    /// </summary>
    public void Idle(EnemiesType enemyType, int HPState, int specialState)
    {
        // With no usable skeleton data the method returns before anim.state is touched.
        if (!CheckAnimData())
        {
            return;
        }

        // Only Pineapple is handled here. Every other type goes through the overload without
        // specialState, which in turn has no Pineapple case.
        switch (enemyType)
        {
            case EnemiesType.Pineapple:

                #region Pineapple
                // specialState selects the family. Values other than 0, 1 and 2 match no case, so
                // the animation does not change.
                switch (specialState)
                {
                    case 0:

                        // The two digits in a damage name are specialState then HPState, so family
                        // 0 with HPState 3 gives pine_damage_03. Idle names instead count families
                        // from 01, so family 0 idles with pine_idle_01.
                        switch (HPState)
                        {
                            case 0:
                                // Loop set to true keeps the idle repeating until the next
                                // SetAnimation on track 0 replaces it.
                                this.anim.state.SetAnimation(0, "pine_idle_01", true);
                                break;
                            case 1:
                                this.anim.state.SetAnimation(0, "pine_damage_01", true);
                                break;
                            case 2:
                                this.anim.state.SetAnimation(0, "pine_damage_02", true);
                                break;
                            case 3:
                                this.anim.state.SetAnimation(0, "pine_damage_03", true);
                                break;
                        }

                        break;
                    // Family 1 idles with pine_idle_02, and its damage names run 11 to 13.
                    case 1:

                        switch (HPState)
                        {
                            case 0:
                                this.anim.state.SetAnimation(0, "pine_idle_02", true);
                                break;
                            case 1:
                                this.anim.state.SetAnimation(0, "pine_damage_11", true);
                                break;
                            case 2:
                                this.anim.state.SetAnimation(0, "pine_damage_12", true);
                                break;
                            case 3:
                                this.anim.state.SetAnimation(0, "pine_damage_13", true);
                                break;
                        }

                        break;

                    // Family 2 idles with pine_idle_03, and its damage names run 21 to 23; for
                    // example, HPState 1 plays pine_damage_21.
                    case 2:

                        switch (HPState)
                        {
                            case 0:
                                this.anim.state.SetAnimation(0, "pine_idle_03", true);
                                break;
                            case 1:
                                this.anim.state.SetAnimation(0, "pine_damage_21", true);
                                break;
                            case 2:
                                this.anim.state.SetAnimation(0, "pine_damage_22", true);
                                break;
                            case 3:
                                this.anim.state.SetAnimation(0, "pine_damage_23", true);
                                break;
                        }

                        break;
                }
                #endregion
                break;

        }
        

    }

    /// <summary>
    /// General idle overload for every handled type except Pineapple. For staged types, HPState 0
    /// plays an idle and 1 to 3 play a damage stage; types without stage art ignore HPState. Most
    /// choices loop. An unhandled type, or an HPState outside 0 to 3 for a staged type, starts
    /// nothing, so the previous track 0 animation keeps running.
    /// </summary>
    public void Idle(EnemiesType enemyType, int HPState)
    {
        if (!CheckAnimData())
        {
            return;
        }
        
        // Each case ends in one SetAnimation on track 0, which replaces whatever that track was
        // playing.
        switch (enemyType)
        {
            // Apple, Peach, Pear and TutorialApple1 share the apple animation names. HPState maps
            // 0 to apple_idle and 1 to 3 to apple_damage_01 to apple_damage_03, so HPState 2 plays
            // apple_damage_02.
            case EnemiesType.Apple:
            case EnemiesType.Peach:
            case EnemiesType.Pear:
            case EnemiesType.TutorialApple1:

                #region Apple
                // HPState values other than 0 to 3, negatives included, match no case and leave
                // the current animation as it is.
                switch (HPState)
                {
                    case 0:
                        this.anim.state.SetAnimation(0, "apple_idle", true);
                        break;
                    case 1:
                        this.anim.state.SetAnimation(0, "apple_damage_01", true);
                        break;
                    case 2:
                        this.anim.state.SetAnimation(0, "apple_damage_02", true);
                        break;
                    case 3:
                        this.anim.state.SetAnimation(0, "apple_damage_03", true);
                        break;
                }
                #endregion

                break;

            // TutorialApple2 and AppleHard get the same four apple names as the group above, in a
            // separate case.
            case EnemiesType.TutorialApple2:
            case EnemiesType.AppleHard:

                #region Apple Hard
                switch (HPState)
                {
                    case 0:
                        this.anim.state.SetAnimation(0, "apple_idle", true);
                        break;
                    case 1:
                        this.anim.state.SetAnimation(0, "apple_damage_01", true);
                        break;
                    case 2:
                        this.anim.state.SetAnimation(0, "apple_damage_02", true);
                        break;
                    case 3:
                        this.anim.state.SetAnimation(0, "apple_damage_03", true);
                        break;
                }

                #endregion

                break;

            // Orange follows the same pattern of one idle and three damage stages under the manda_
            // prefix.
            case EnemiesType.Orange:

                #region Orange
                switch (HPState)
                {
                    case 0:
                        this.anim.state.SetAnimation(0, "manda_idle", true);
                        break;
                    case 1:
                        this.anim.state.SetAnimation(0, "manda_damage_01", true);
                        break;
                    case 2:
                        this.anim.state.SetAnimation(0, "manda_damage_02", true);
                        break;
                    case 3:
                        this.anim.state.SetAnimation(0, "manda_damage_03", true);
                        break;
                }
                #endregion

                break;
            // Strawberry follows the same pattern under the straw_ prefix; HPState 3 plays
            // straw_damage_03.
            case EnemiesType.Strawberry:

                #region Strawberry
                switch (HPState)
                {
                    case 0:
                        this.anim.state.SetAnimation(0, "straw_idle", true);
                        break;
                    case 1:
                        this.anim.state.SetAnimation(0, "straw_damage_01", true);
                        break;
                    case 2:
                        this.anim.state.SetAnimation(0, "straw_damage_02", true);
                        break;
                    case 3:
                        this.anim.state.SetAnimation(0, "straw_damage_03", true);
                        break;
                }
                #endregion

                break;
            // Watermelon repeats the pattern with the water_ prefix.
            case EnemiesType.Watermelon:

                #region Watermelon
                switch (HPState)
                {
                    case 0:
                        this.anim.state.SetAnimation(0, "water_idle", true);
                        break;
                    case 1:
                        this.anim.state.SetAnimation(0, "water_damage_01", true);
                        break;
                    case 2:
                        this.anim.state.SetAnimation(0, "water_damage_02", true);
                        break;
                    case 3:
                        this.anim.state.SetAnimation(0, "water_damage_03", true);
                        break;
                }
                #endregion

                break;

            // Banana has a single idle and ignores HPState.
            case EnemiesType.Banana:
                this.anim.state.SetAnimation(0, "banana_idle", true);
                break;

            // Kiwano also ignores HPState, and its idle is set with loop false, unlike the other
            // idles in this method.
            case EnemiesType.Kiwano:
                this.anim.state.SetAnimation(0, "kiwano_01_idle", false);
                break;

            // All five normal-size golden types share one apple_gold_idle, whatever their HPState.
            case EnemiesType.GoldenApple:
            case EnemiesType.GoldenOrange:
            case EnemiesType.GoldenPineapple:
            case EnemiesType.GoldenStrawberry:
            case EnemiesType.GoldenWatermelon:

                #region Golden Normal Size

                this.anim.state.SetAnimation(0, "apple_gold_idle", true);

                #endregion

                break;

            // The big golden apple has its own apple_BigGold_ animation set, again without damage
            // stages.
            case EnemiesType.GoldenAppleBig:

                #region Golden Big Size

                this.anim.state.SetAnimation(0, "apple_BigGold_idle", true);

                #endregion

                break;

            // StarFruit has only an idle and ignores HPState.
            case EnemiesType.StarFruit:
                this.anim.state.SetAnimation(0, "star_idle", true);
                break;


            // Bosses have four staged animations like the common fruits, with _boss_ in the name.
            // Here HPState 0 plays apple_boss_idle and HPState 3 plays apple_boss_damage_03.
            case EnemiesType.BossApple:
                #region Daily Boss Apple
                switch (HPState)
                {
                    case 0:
                        this.anim.state.SetAnimation(0, "apple_boss_idle", true);
                        break;
                    case 1:
                        this.anim.state.SetAnimation(0, "apple_boss_damage_01", true);
                        break;
                    case 2:
                        this.anim.state.SetAnimation(0, "apple_boss_damage_02", true);
                        break;
                    case 3:
                        this.anim.state.SetAnimation(0, "apple_boss_damage_03", true);
                        break;
                }
                #endregion
                break;
            // BossOrange uses the manda_boss_ names for its idle and three damage stages.
            case EnemiesType.BossOrange:
                #region Daily Boss Orange
                switch (HPState)
                {
                    case 0:
                        this.anim.state.SetAnimation(0, "manda_boss_idle", true);
                        break;
                    case 1:
                        this.anim.state.SetAnimation(0, "manda_boss_damage_01", true);
                        break;
                    case 2:
                        this.anim.state.SetAnimation(0, "manda_boss_damage_02", true);
                        break;
                    case 3:
                        this.anim.state.SetAnimation(0, "manda_boss_damage_03", true);
                        break;
                }
                #endregion
                break;
            // BossPineapple uses pine_boss_ names for its idle and three damage stages.
            case EnemiesType.BossPineapple:
                #region Daily Boss Pineapple
                switch (HPState)
                {
                    case 0:
                        this.anim.state.SetAnimation(0, "pine_boss_idle", true);
                        break;
                    case 1:
                        this.anim.state.SetAnimation(0, "pine_boss_damge_01", true);
                        break;
                    case 2:
                        this.anim.state.SetAnimation(0, "pine_boss_damge_02", true);
                        break;
                    case 3:
                        this.anim.state.SetAnimation(0, "pine_boss_damge_03", true);
                        break;
                }
                #endregion
                break;
            // BossStrawberry uses the straw_boss_ set.
            case EnemiesType.BossStrawberry:
                #region Daily Boss Strawberry
                switch (HPState)
                {
                    case 0:
                        this.anim.state.SetAnimation(0, "straw_boss_idle", true);
                        break;
                    case 1:
                        this.anim.state.SetAnimation(0, "straw_boss_damage_01", true);
                        break;
                    case 2:
                        this.anim.state.SetAnimation(0, "straw_boss_damage_02", true);
                        break;
                    case 3:
                        this.anim.state.SetAnimation(0, "straw_boss_damage_03", true);
                        break;
                }
                #endregion
                break;
            // BossWatermelon uses the water_boss_ set.
            case EnemiesType.BossWatermelon:
                #region Daily Boss Watermelon
                switch (HPState)
                {
                    case 0:
                        this.anim.state.SetAnimation(0, "water_boss_idle", true);
                        break;
                    case 1:
                        this.anim.state.SetAnimation(0, "water_boss_damage_01", true);
                        break;
                    case 2:
                        this.anim.state.SetAnimation(0, "water_boss_damage_02", true);
                        break;
                    case 3:
                        this.anim.state.SetAnimation(0, "water_boss_damage_03", true);
                        break;
                }
                #endregion
                break;

            // BossAppleHard reuses BossApple's animation names, so the two look the same in this
            // method.
            case EnemiesType.BossAppleHard:
                #region Daily Boss Apple Hard
                switch (HPState)
                {
                    case 0:
                        this.anim.state.SetAnimation(0, "apple_boss_idle", true);
                        break;
                    case 1:
                        this.anim.state.SetAnimation(0, "apple_boss_damage_01", true);
                        break;
                    case 2:
                        this.anim.state.SetAnimation(0, "apple_boss_damage_02", true);
                        break;
                    case 3:
                        this.anim.state.SetAnimation(0, "apple_boss_damage_03", true);
                        break;
                }
                #endregion
                break;
            // BossPear uses the pear_boss_ set for its four stages.
            case EnemiesType.BossPear:
                #region Daily Boss Royal Apple
                switch (HPState)
                {
                    case 0:
                        this.anim.state.SetAnimation(0, "pear_boss_idle", true);
                        break;
                    case 1:
                        this.anim.state.SetAnimation(0, "pear_boss_damage_01", true);
                        break;
                    case 2:
                        this.anim.state.SetAnimation(0, "pear_boss_damage_02", true);
                        break;
                    case 3:
                        this.anim.state.SetAnimation(0, "pear_boss_damage_03", true);
                        break;
                }
                #endregion
                break;

            // Drop ship types play only the plain idle of their fruit and ignore HPState, so this
            // method never shows a damage stage for them.
            case EnemiesType.DropShipApple:

                #region Apple
                this.anim.state.SetAnimation(0, "apple_idle", true);
                #endregion

                break;

            case EnemiesType.DropShipOrange:
                #region Orange
                this.anim.state.SetAnimation(0, "manda_idle", true);
                #endregion

                break;
            // DropShipPineapple plays pine_idle rather than one of the numbered idles the
            // Pineapple overload uses.
            case EnemiesType.DropShipPineapple:

                #region Pineapple
                this.anim.state.SetAnimation(0, "pine_idle", true);
                #endregion
                break;
            case EnemiesType.DropShipStrawberry:

                #region Strawberry
                this.anim.state.SetAnimation(0, "straw_idle", true);
                #endregion

                break;
            case EnemiesType.DropShipWatermelon:

                #region Watermelon
                this.anim.state.SetAnimation(0, "water_idle", true);
                #endregion

                break;
            // Rock takes its art from the RockIndex of an Enemies_Rock component on the parent
            // transform. This object must therefore sit under a parent carrying that component
            // before Idle is called for a rock.
            case EnemiesType.Rock:

                // GetComponent searches only the parent's own GameObject, not objects higher up
                // the hierarchy.
                Enemies_Rock tmpRock = this.transform.parent.GetComponent<Enemies_Rock>();

                // RockIndex 0 to 2 selects the stone_01 to stone_03 set, and HPState picks the
                // stage within it. For example, RockIndex 2 with HPState 1 plays
                // stone_03_damage_01. Any other RockIndex starts nothing.
                switch (tmpRock.RockIndex)
                {
                    case 0:

                        switch (HPState)
                        {
                            case 0:
                                this.anim.state.SetAnimation(0, "stone_01_idle", true);
                                break;
                            case 1:
                                this.anim.state.SetAnimation(0, "stone_01_damage_01", true);
                                break;
                            case 2:
                                this.anim.state.SetAnimation(0, "stone_01_damage_02", true);
                                break;
                            case 3:
                                this.anim.state.SetAnimation(0, "stone_01_damage_03", true);
                                break;
                        }
                        break;
                    // The second stone set follows the same idle and three-damage pattern.
                    case 1:
                        switch (HPState)
                        {
                            case 0:
                                this.anim.state.SetAnimation(0, "stone_02_idle", true);
                                break;
                            case 1:
                                this.anim.state.SetAnimation(0, "stone_02_damage_01", true);
                                break;
                            case 2:
                                this.anim.state.SetAnimation(0, "stone_02_damage_02", true);
                                break;
                            case 3:
                                this.anim.state.SetAnimation(0, "stone_02_damage_03", true);
                                break;
                        }
                        break;
                    // The third stone set follows the same idle and three-damage pattern.
                    case 2:

                        switch (HPState)
                        {
                            case 0:
                                this.anim.state.SetAnimation(0, "stone_03_idle", true);
                                break;
                            case 1:
                                this.anim.state.SetAnimation(0, "stone_03_damage_01", true);
                                break;
                            case 2:
                                this.anim.state.SetAnimation(0, "stone_03_damage_02", true);
                                break;
                            case 3:
                                this.anim.state.SetAnimation(0, "stone_03_damage_03", true);
                                break;
                        }
                        break;
                }



                break;

            // TutorialApple0 has one dummy idle. Apart from Die, no other action has a case for
            // it, so Iced and Stunned leave its animation unchanged.
            case EnemiesType.TutorialApple0:
                this.anim.state.SetAnimation(0, "dummy_apple_A", true);
                break;
        }
    }

    /// <summary>
    /// Plays the frozen animation for every handled type except Pineapple. All entries except the
    /// big golden apple play once. Common, golden and drop ship fruits ignore HPState, while bosses
    /// choose an ice variant for each damage stage. Types with no case, such as TutorialApple0,
    /// start nothing.
    /// </summary>
    public void Iced(EnemiesType enemyType, int HPState)
    {
        if (!CheckAnimData())
        {
            return;
        }

        // Uses the same type grouping as Idle, with _ice names in place of idle and damage names.
        switch (enemyType)
        {
            case EnemiesType.Apple:
            case EnemiesType.Peach:
            case EnemiesType.Pear:
            case EnemiesType.TutorialApple1:

                #region Apple
                // The Apple group shares apple_ice, with no damage stages.
                this.anim.state.SetAnimation(0, "apple_ice", false);
                #endregion

                break;
            case EnemiesType.Orange:

                #region Orange
                this.anim.state.SetAnimation(0, "manda_ice", false);
                #endregion

                break;
            case EnemiesType.Strawberry:

                #region Strawberry
                this.anim.state.SetAnimation(0, "straw_ice", false);
                #endregion

                break;
            case EnemiesType.Watermelon:

                #region Watermelon
                this.anim.state.SetAnimation(0, "water_ice", false);
                #endregion

                break;
            case EnemiesType.Banana:

                #region Banana

                this.anim.state.SetAnimation(0, "banana_ice", false);

                #endregion
                break;

            case EnemiesType.Kiwano:

                #region Kiwano

                this.anim.state.SetAnimation(0, "kiwano_ice", false);

                #endregion
                break;

            // TutorialApple2 and AppleHard also freeze with apple_ice.
            case EnemiesType.TutorialApple2:
            case EnemiesType.AppleHard:

                #region Apple
                this.anim.state.SetAnimation(0, "apple_ice", false);
                #endregion
                break;

            case EnemiesType.StarFruit:

                #region StarFruit

                this.anim.state.SetAnimation(0, "star_ice", false);

                #endregion
                break;

            // Normal-size golden fruits freeze with the plain apple_ice, while their idle, stun
            // and death use apple_gold_ names.
            case EnemiesType.GoldenApple:
            case EnemiesType.GoldenOrange:
            case EnemiesType.GoldenPineapple:
            case EnemiesType.GoldenStrawberry:
            case EnemiesType.GoldenWatermelon:

                #region Golden Normal Size

                this.anim.state.SetAnimation(0, "apple_ice", false);

                #endregion

                break;

            // The big golden apple has its own ice animation, set with loop true.
            case EnemiesType.GoldenAppleBig:

                #region Golden Big Size

                this.anim.state.SetAnimation(0, "apple_BigGold_ice", true);

                #endregion

                break;
            // Boss ice names add the stage after _ice. For example, HPState 0 gives apple_boss_ice
            // and HPState 2 gives apple_boss_ice_damage_02. Values outside 0 to 3 start nothing.
            case EnemiesType.BossApple:
                #region Daily Boss Apple
                switch (HPState)
                {
                    case 0:
                        this.anim.state.SetAnimation(0, "apple_boss_ice", false);
                        break;
                    case 1:
                        this.anim.state.SetAnimation(0, "apple_boss_ice_damage_01", false);
                        break;
                    case 2:
                        this.anim.state.SetAnimation(0, "apple_boss_ice_damage_02", false);
                        break;
                    case 3:
                        this.anim.state.SetAnimation(0, "apple_boss_ice_damage_03", false);
                        break;
                }
                #endregion
                break;
            // BossOrange uses the same stage pattern under manda_boss_ice.
            case EnemiesType.BossOrange:
                #region Daily Boss Orange
                switch (HPState)
                {
                    case 0:
                        this.anim.state.SetAnimation(0, "manda_boss_ice", false);
                        break;
                    case 1:
                        this.anim.state.SetAnimation(0, "manda_boss_ice_damage_01", false);
                        break;
                    case 2:
                        this.anim.state.SetAnimation(0, "manda_boss_ice_damage_02", false);
                        break;
                    case 3:
                        this.anim.state.SetAnimation(0, "manda_boss_ice_damage_03", false);
                        break;
                }
                #endregion
                break;
            case EnemiesType.BossPineapple:
                #region Daily Boss Pineapple
                switch (HPState)
                {
                    case 0:
                        this.anim.state.SetAnimation(0, "pine_boss_ice", false);
                        break;
                    case 1:
                        this.anim.state.SetAnimation(0, "pine_boss_ice_damage_01", false);
                        break;
                    case 2:
                        this.anim.state.SetAnimation(0, "pine_boss_ice_damage_02", false);
                        break;
                    case 3:
                        this.anim.state.SetAnimation(0, "pine_boss_ice_damage_03", false);
                        break;
                }
                #endregion
                break;
            case EnemiesType.BossStrawberry:
                #region Daily Boss Strawberry
                switch (HPState)
                {
                    case 0:
                        this.anim.state.SetAnimation(0, "straw_boss_ice", false);
                        break;
                    case 1:
                        this.anim.state.SetAnimation(0, "straw_boss_ice_damage_01", false);
                        break;
                    case 2:
                        this.anim.state.SetAnimation(0, "straw_boss_ice_damage_02", false);
                        break;
                    case 3:
                        this.anim.state.SetAnimation(0, "straw_boss_ice_damage_03", false);
                        break;
                }
                #endregion
                break;
            case EnemiesType.BossWatermelon:
                #region Daily Boss Watermelon
                switch (HPState)
                {
                    case 0:
                        this.anim.state.SetAnimation(0, "water_boss_ice", false);
                        break;
                    case 1:
                        this.anim.state.SetAnimation(0, "water_boss_ice_damage_01", false);
                        break;
                    case 2:
                        this.anim.state.SetAnimation(0, "water_boss_ice_damage_02", false);
                        break;
                    case 3:
                        this.anim.state.SetAnimation(0, "water_boss_ice_damage_03", false);
                        break;
                }
                #endregion
                break;
            // BossAppleHard freezes with BossApple's names.
            case EnemiesType.BossAppleHard:
                #region Daily Boss Apple Hard
                switch (HPState)
                {
                    case 0:
                        this.anim.state.SetAnimation(0, "apple_boss_ice", false);
                        break;
                    case 1:
                        this.anim.state.SetAnimation(0, "apple_boss_ice_damage_01", false);
                        break;
                    case 2:
                        this.anim.state.SetAnimation(0, "apple_boss_ice_damage_02", false);
                        break;
                    case 3:
                        this.anim.state.SetAnimation(0, "apple_boss_ice_damage_03", false);
                        break;
                }
                #endregion
                break;
            // BossPear uses the pear_boss_ice set.
            case EnemiesType.BossPear:
                #region Daily Boss Royal Apple
                switch (HPState)
                {
                    case 0:
                        this.anim.state.SetAnimation(0, "pear_boss_ice", false);
                        break;
                    case 1:
                        this.anim.state.SetAnimation(0, "pear_boss_ice_damage_01", false);
                        break;
                    case 2:
                        this.anim.state.SetAnimation(0, "pear_boss_ice_damage_02", false);
                        break;
                    case 3:
                        this.anim.state.SetAnimation(0, "pear_boss_ice_damage_03", false);
                        break;
                }
                #endregion
                break;

            // Drop ship types use their fruit's plain ice animation and ignore HPState.
            case EnemiesType.DropShipApple:

                #region Apple
                this.anim.state.SetAnimation(0, "apple_ice", false);
                #endregion

                break;
            case EnemiesType.DropShipOrange:

                #region Orange
                this.anim.state.SetAnimation(0, "manda_ice", false);
                #endregion

                break;
            case EnemiesType.DropShipStrawberry:

                #region Strawberry
                this.anim.state.SetAnimation(0, "straw_ice", false);
                #endregion

                break;
            // DropShipPineapple's pine_ice is the same name that the Pineapple ice overload plays.
            case EnemiesType.DropShipPineapple:

                #region Pineapple
                this.anim.state.SetAnimation(0, "pine_ice", false);
                #endregion
                break;
            case EnemiesType.DropShipWatermelon:

                #region Watermelon
                this.anim.state.SetAnimation(0, "water_ice", false);
                #endregion

                break;
            // Rocks always play stone_01_ice. RockIndex is not read here, so unlike Idle this case
            // does not need a parent Enemies_Rock.
            case EnemiesType.Rock:

                this.anim.state.SetAnimation(0, "stone_01_ice", false);

                break;
        }
    }

    /// <summary>
    /// Pineapple-only ice overload. specialState 0, 1 and 2 all play the same pine_ice once, and
    /// HPState is not used. Any other specialState or enemy type starts nothing.
    /// </summary>
    public void Iced(EnemiesType enemyType, int HPState, int specialState)
    {
        if (!CheckAnimData())
        {
            return;
        }

        switch (enemyType)
        {
            case EnemiesType.Pineapple:

                #region Pineapple
                // The three cases are identical, so only whether specialState is 0 to 2 matters.
                switch (specialState)
                {
                    case 0:

                        this.anim.state.SetAnimation(0, "pine_ice", false);
                        break;
                    case 1:

                        this.anim.state.SetAnimation(0, "pine_ice", false);
                        break;
                    case 2:

                        this.anim.state.SetAnimation(0, "pine_ice", false);
                        break;
                }
                #endregion

                break;

        }
    }

    /// <summary>
    /// Plays the looping stun animation for every handled type except Pineapple. Common, golden and
    /// drop ship fruits ignore HPState, while bosses choose a stun variant for each damage stage.
    /// Rock and TutorialApple0 have no case, so their current animation keeps playing.
    /// </summary>
    public void Stunned(EnemiesType enemyType, int HPState)
    {
        if (!CheckAnimData())
        {
            return;
        }

        // Uses the same grouping as Iced, with _stun names and loop on.
        switch (enemyType)
        {
            case EnemiesType.Apple:
            case EnemiesType.Peach:
            case EnemiesType.Pear:
            case EnemiesType.TutorialApple1:

                #region Apple
                // Loop set to true keeps the stun going until a later action replaces it on track
                // 0.
                this.anim.state.SetAnimation(0, "apple_stun", true);
                #endregion

                break;
            case EnemiesType.Orange:

                #region Orange
                this.anim.state.SetAnimation(0, "manda_stun", true);
                #endregion

                break;
            case EnemiesType.Strawberry:

                #region Strawberry
                this.anim.state.SetAnimation(0, "straw_stun", true);
                #endregion

                break;
            case EnemiesType.Watermelon:

                #region Watermelon
                this.anim.state.SetAnimation(0, "water_stun", true);
                #endregion

                break;
            case EnemiesType.Banana:

                #region Banana

                this.anim.state.SetAnimation(0, "banana_stun", true);

                #endregion
                break;
            case EnemiesType.Kiwano:

                #region Kiwano

                this.anim.state.SetAnimation(0, "kiwano_stun", true);

                #endregion
                break;


            case EnemiesType.TutorialApple2:
            case EnemiesType.AppleHard:

                #region Apple
                this.anim.state.SetAnimation(0, "apple_stun", true);
                #endregion
                break;

            case EnemiesType.StarFruit:

                #region StarFruit

                this.anim.state.SetAnimation(0, "star_stun", true);

                #endregion
                break;

            // Normal-size golden fruits share apple_gold_stun.
            case EnemiesType.GoldenApple:
            case EnemiesType.GoldenOrange:
            case EnemiesType.GoldenPineapple:
            case EnemiesType.GoldenStrawberry:
            case EnemiesType.GoldenWatermelon:

                #region Golden Normal Size

                this.anim.state.SetAnimation(0, "apple_gold_stun", true);

                #endregion

                break;

            case EnemiesType.GoldenAppleBig:

                #region Golden Big Size

                this.anim.state.SetAnimation(0, "apple_BigGold_stun", true);

                #endregion

                break;
            // Boss stun names put the stage after _stun; for example, HPState 1 gives
            // apple_boss_stun_damage_01. Values outside 0 to 3 start nothing.
            case EnemiesType.BossApple:
                #region Daily Boss Apple
                switch (HPState)
                {
                    case 0:
                        this.anim.state.SetAnimation(0, "apple_boss_stun", true);
                        break;
                    case 1:
                        this.anim.state.SetAnimation(0, "apple_boss_stun_damage_01", true);
                        break;
                    case 2:
                        this.anim.state.SetAnimation(0, "apple_boss_stun_damage_02", true);
                        break;
                    case 3:
                        this.anim.state.SetAnimation(0, "apple_boss_stun_damage_03", true);
                        break;
                }
                #endregion
                break;
            case EnemiesType.BossOrange:
                #region Daily Boss Orange
                switch (HPState)
                {
                    case 0:
                        this.anim.state.SetAnimation(0, "manda_boss_stun", true);
                        break;
                    case 1:
                        this.anim.state.SetAnimation(0, "manda_boss_stun_damage_01", true);
                        break;
                    case 2:
                        this.anim.state.SetAnimation(0, "manda_boss_stun_damage_02", true);
                        break;
                    case 3:
                        this.anim.state.SetAnimation(0, "manda_boss_stun_damage_03", true);
                        break;
                }
                #endregion
                break;
            case EnemiesType.BossPineapple:
                #region Daily Boss Pineapple
                switch (HPState)
                {
                    case 0:
                        this.anim.state.SetAnimation(0, "pine_boss_stun", true);
                        break;
                    case 1:
                        this.anim.state.SetAnimation(0, "pine_boss_stun_damage_01", true);
                        break;
                    case 2:
                        this.anim.state.SetAnimation(0, "pine_boss_stun_damage_02", true);
                        break;
                    case 3:
                        this.anim.state.SetAnimation(0, "pine_boss_stun_damage_03", true);
                        break;
                }
                #endregion
                break;
            case EnemiesType.BossStrawberry:
                #region Daily Boss Strawberry
                switch (HPState)
                {
                    case 0:
                        this.anim.state.SetAnimation(0, "straw_boss_stun", true);
                        break;
                    case 1:
                        this.anim.state.SetAnimation(0, "straw_boss_stun_damage_01", true);
                        break;
                    case 2:
                        this.anim.state.SetAnimation(0, "straw_boss_stun_damage_02", true);
                        break;
                    case 3:
                        this.anim.state.SetAnimation(0, "straw_boss_stun_damage_03", true);
                        break;
                }
                #endregion
                break;
            case EnemiesType.BossWatermelon:
                #region Daily Boss Watermelon
                switch (HPState)
                {
                    case 0:
                        this.anim.state.SetAnimation(0, "water_boss_stun", true);
                        break;
                    case 1:
                        this.anim.state.SetAnimation(0, "water_boss_stun_damage_01", true);
                        break;
                    case 2:
                        this.anim.state.SetAnimation(0, "water_boss_stun_damage_02", true);
                        break;
                    case 3:
                        this.anim.state.SetAnimation(0, "water_boss_stun_damage_03", true);
                        break;
                }
                #endregion
                break;
            // BossAppleHard reuses BossApple's stun names.
            case EnemiesType.BossAppleHard:
                #region Daily Boss Apple Hard
                switch (HPState)
                {
                    case 0:
                        this.anim.state.SetAnimation(0, "apple_boss_stun", true);
                        break;
                    case 1:
                        this.anim.state.SetAnimation(0, "apple_boss_stun_damage_01", true);
                        break;
                    case 2:
                        this.anim.state.SetAnimation(0, "apple_boss_stun_damage_02", true);
                        break;
                    case 3:
                        this.anim.state.SetAnimation(0, "apple_boss_stun_damage_03", true);
                        break;
                }
                #endregion
                break;
            // BossPear uses the pear_boss_stun set.
            case EnemiesType.BossPear:
                #region Daily Boss Royal Apple
                switch (HPState)
                {
                    case 0:
                        this.anim.state.SetAnimation(0, "pear_boss_stun", true);
                        break;
                    case 1:
                        this.anim.state.SetAnimation(0, "pear_boss_stun_damage_01", true);
                        break;
                    case 2:
                        this.anim.state.SetAnimation(0, "pear_boss_stun_damage_02", true);
                        break;
                    case 3:
                        this.anim.state.SetAnimation(0, "pear_boss_stun_damage_03", true);
                        break;
                }
                #endregion
                break;

            // Drop ship types loop their fruit's plain stun animation and ignore HPState.
            case EnemiesType.DropShipApple:

                #region Apple
                this.anim.state.SetAnimation(0, "apple_stun", true);
                #endregion

                break;
            case EnemiesType.DropShipOrange:

                #region Orange
                this.anim.state.SetAnimation(0, "manda_stun", true);
                #endregion

                break;
            case EnemiesType.DropShipStrawberry:

                #region Strawberry
                this.anim.state.SetAnimation(0, "straw_stun", true);
                #endregion

                break;
            case EnemiesType.DropShipPineapple:

                #region Pineapple
                // pine_stun is the same name that the Pineapple stun overload plays.
                this.anim.state.SetAnimation(0, "pine_stun", true);
                #endregion
                break;
            case EnemiesType.DropShipWatermelon:

                #region Watermelon
                this.anim.state.SetAnimation(0, "water_stun", true);
                #endregion

                break;
        }
    }

    /// <summary>
    /// Pineapple-only stun overload. Every specialState from 0 to 2 loops pine_stun, HPState is
    /// ignored, and other values start nothing.
    /// </summary>
    public void Stunned(EnemiesType enemyType, int HPState, int specialState)
    {
        if (!CheckAnimData())
        {
            return;
        }

        switch (enemyType)
        {
            case EnemiesType.Pineapple:

                #region Pineapple
                // The three cases are identical, so only whether specialState is 0 to 2 matters.
                switch (specialState)
                {
                    case 0:

                        this.anim.state.SetAnimation(0, "pine_stun", true);
                        break;
                    case 1:

                        this.anim.state.SetAnimation(0, "pine_stun", true);
                        break;
                    case 2:

                        this.anim.state.SetAnimation(0, "pine_stun", true);
                        break;
                }
                #endregion

                break;

        }
    }

    /// <summary>
    /// Plays the one-shot death animation for every handled type except Pineapple. There is no
    /// HPState parameter, so each boss uses a single explosion whatever its damage stage. Rock has
    /// no case and keeps its current animation.
    /// </summary>
    public void Die(EnemiesType enemyType)
    {
        if (!CheckAnimData())
        {
            return;
        }

        // Loop is false in every case, so the explosion plays once. A GetAnimEndTime call made
        // afterwards reads the new track 0 entry.
        switch (enemyType)
        {
            case EnemiesType.Apple:
            case EnemiesType.Peach:
            case EnemiesType.Pear:
            case EnemiesType.TutorialApple1:

                #region Apple
                this.anim.state.SetAnimation(0, "apple_explosion", false);
                #endregion

                break;
            case EnemiesType.Orange:

                #region Orange
                this.anim.state.SetAnimation(0, "manda_explosion", false);
                #endregion

                break;
            case EnemiesType.Strawberry:

                #region Strawberry
                this.anim.state.SetAnimation(0, "straw_explosion", false);
                #endregion

                break;
            case EnemiesType.Watermelon:

                #region Watermelon
                this.anim.state.SetAnimation(0, "water_explosion", false);
                #endregion

                break;
            case EnemiesType.Banana:

                #region Banana

                this.anim.state.SetAnimation(0, "banana_explosion", false);

                #endregion
                break;
            case EnemiesType.Kiwano:

                #region Kiwano

                // Kiwano's death uses kiwano_explosion_01.
                this.anim.state.SetAnimation(0, "kiwano_explosion_01", false);

                #endregion
                break;



            case EnemiesType.TutorialApple2:
            case EnemiesType.AppleHard:

                #region Apple
                this.anim.state.SetAnimation(0, "apple_explosion", false);
                #endregion

                break;

            case EnemiesType.StarFruit:

                #region StarFruit

                this.anim.state.SetAnimation(0, "star_explosion", false);

                #endregion
                break;

            // All five normal-size golden types share apple_gold_explosion.
            case EnemiesType.GoldenApple:
            case EnemiesType.GoldenOrange:
            case EnemiesType.GoldenPineapple:
            case EnemiesType.GoldenStrawberry:
            case EnemiesType.GoldenWatermelon:

                #region Golden Normal Size

                this.anim.state.SetAnimation(0, "apple_gold_explosion", false);

                #endregion

                break;

            case EnemiesType.GoldenAppleBig:

                #region Golden Big Size

                // The big golden apple has its own explosion name.
                this.anim.state.SetAnimation(0, "apple_BigGold__explosion", false);

                #endregion

                break;

            // Each boss has a single explosion. BossAppleHard below reuses apple_boss_explosion.
            case EnemiesType.BossApple:
                #region Daily Boss Apple
                this.anim.state.SetAnimation(0, "apple_boss_explosion", false);
                #endregion
                break;
            case EnemiesType.BossOrange:
                #region Daily Boss Orange
                this.anim.state.SetAnimation(0, "manda_boss_explosion", false);
                #endregion
                break;
            case EnemiesType.BossPineapple:
                #region Daily Boss Pineapple
                this.anim.state.SetAnimation(0, "pine_boss_explosion", false);
                #endregion
                break;
            case EnemiesType.BossStrawberry:
                #region Daily Boss Strawberry
                this.anim.state.SetAnimation(0, "straw_boss_explosion", false);
                #endregion
                break;
            case EnemiesType.BossWatermelon:
                #region Daily Boss Watermelon
                this.anim.state.SetAnimation(0, "water_boss_explosion", false);
                #endregion
                break;

            case EnemiesType.BossAppleHard:
                #region Daily Boss Apple Hard
                this.anim.state.SetAnimation(0, "apple_boss_explosion", false);
                #endregion
                break;

            case EnemiesType.BossPear:
                #region Daily Boss Royal Apple
                this.anim.state.SetAnimation(0, "pear_boss_explosion", false);
                #endregion
                break;

            // Drop ship types play the same explosion as their plain fruit; DropShipPineapple uses
            // pine_explosion, like the Pineapple overload.
            case EnemiesType.DropShipApple:

                #region Apple
                this.anim.state.SetAnimation(0, "apple_explosion", false);
                #endregion

                break;
            case EnemiesType.DropShipOrange:

                #region Orange
                this.anim.state.SetAnimation(0, "manda_explosion", false);
                #endregion

                break;
            case EnemiesType.DropShipStrawberry:

                #region Strawberry
                this.anim.state.SetAnimation(0, "straw_explosion", false);
                #endregion

                break;
            case EnemiesType.DropShipPineapple:

                #region Pineapple
                this.anim.state.SetAnimation(0, "pine_explosion", false);
                #endregion
                break;
            case EnemiesType.DropShipWatermelon:

                #region Watermelon
                this.anim.state.SetAnimation(0, "water_explosion", false);
                #endregion

                break;

            // TutorialApple0 uses its own dummy explosion.
            case EnemiesType.TutorialApple0:
                this.anim.state.SetAnimation(0, "dummy_apple_explosion_A", false);

                break;
        }
    }

    /// <summary>
    /// Pineapple-only death overload. specialState 0 to 2 all play pine_explosion once, and other
    /// values start nothing.
    /// </summary>
    public void Die(EnemiesType enemyType, int specialState)
    {
        if (!CheckAnimData())
        {
            return;
        }

        switch (enemyType)
        {
            case EnemiesType.Pineapple:

                #region Pineapple
                // The three cases are identical, so only whether specialState is 0 to 2 matters.
                switch (specialState)
                {
                    case 0:

                        this.anim.state.SetAnimation(0, "pine_explosion", false);
                        break;
                    case 1:

                        this.anim.state.SetAnimation(0, "pine_explosion", false);
                        break;
                    case 2:

                        this.anim.state.SetAnimation(0, "pine_explosion", false);
                        break;
                }
                #endregion

                break;

        }
    }

    /// <summary>
    /// Plays any named animation on track 0 after the same data check, for cases the type switches
    /// do not cover. The name must exist in the skeleton data, because Spine's AnimationState
    /// throws for an unknown animation name.
    /// </summary>
    public void CustomAnim(string AnimName, bool Loop)
    {
        if (!CheckAnimData())
        {
            return;
        }

        // Like the switch methods, this replaces track 0 and leaves other tracks alone.
        anim.state.SetAnimation(0, AnimName, Loop);
    }

    /// <summary>
    /// Returns the EndTime of the entry currently on track 0, or 0 when there is no usable skeleton
    /// data or nothing is on track 0. Right after one of the actions above starts an animation,
    /// this is that animation's entry.
    /// </summary>
    public float GetAnimEndTime()
    {
        // Returns 0 instead of touching anim.state when CheckAnimData fails.
        if (!CheckAnimData())
        {
            return 0f;
        }

        // GetCurrent(0) is null before any SetAnimation or after the tracks are cleared, so it is
        // tested before EndTime is read.
        if (anim != null && anim.state.GetCurrent(0) != null)
        {
            return anim.state.GetCurrent(0).EndTime;
        }
        // The result is also 0 when an action started nothing and track 0 was already empty.
        return 0f;
    }
}
