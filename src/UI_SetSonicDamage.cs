/*
 * Computes the combined damage of the selected SATI and up to two selected pets, drawing it as
 * three stacked progress bars and as a number. Each bar's value is the running total of the parts
 * before it divided by a fixed maximum.
 */
using UnityEngine;

public class UI_SetSonicDamage : MonoBehaviour
{	
	public UIProgressBar PgBar_SATI;
	public UIProgressBar PgBar_MiniSATI0;
	public UIProgressBar PgBar_MiniSATI1;

	public SpriteText Fnt_Damage;

	public bool IsShow_MiniSATI0;
	public bool IsShow_MiniSATI1;

	public void Refresh()
	{
		// The maximum is two class-C pets at level 4 plus a Boom SATI at level 29, so the bars
		// only fill when those are equipped.
		float sati_default_damage = CVPet.GetDefaultDamagePet((int)Pet.PetClassType.Pet_C, 4);
		float mini_sati_default_damage = CVSATI.GetDefaultDamageSATI((int)SATI.SATIType.Boom, 29);
		
		float max_total_default_damage = (sati_default_damage*2) + mini_sati_default_damage;

		float total_damage = 0;

		int Rockpet_C_Attach = 0;
		for (int i=0; i<GameData.satis.Count; i++)
		{
			SATI satiinfo = GameData.satis[i];
			if(GameData.GetSelectedSATIType() == satiinfo.Type.get())
			{
				float attatch = GameData.satis[i].GetDamage();
				total_damage += attatch;
				PgBar_SATI.Value = attatch / max_total_default_damage;
				break;
			}
		}

		if(IsShow_MiniSATI0 == true)
		{
			int MiniSATI0 = GameData.GetSelectedPetIndex(0);
			if(MiniSATI0 >= 0)
			{
				for (int i=0; i<GameData.pets.Count; i++)
				{
					if(MiniSATI0 == i)
					{
						float attatch = GameData.pets[i].GetDamage();
						total_damage += attatch;
						// Bars stack: with a maximum of 10, SATI damage 4 and pet damages 2 and 3,
						// the bars read 0.4, 0.6 and 0.9; with slot 0 empty, slot 1 reads 0.4 +
						// 0.3 = 0.7.
						PgBar_MiniSATI0.Value = PgBar_SATI.Value + attatch / max_total_default_damage;
						if(GameData.pets[i].GetProperties() == (int)Pet.PetPropertiesEffectType.Etc)
						{
							// Each Etc pet adds its class plus 1, so a class-0 and a class-2 pet
							// give 4, which GameData converts into a rate.
							Rockpet_C_Attach += GameData.pets[i].GetClass()+1;
						}
						break;
					}
				}
			}
			else
			{
				PgBar_MiniSATI0.Value = 0;
			}
		}

		if(IsShow_MiniSATI1 == true)
		{
			int MiniSATI1 = GameData.GetSelectedPetIndex(1);
			if(MiniSATI1 >= 0)
			{
				for (int i=0; i<GameData.pets.Count; i++)
				{
					if(MiniSATI1 == i)
					{
						float attatch = GameData.pets[i].GetDamage();
						total_damage += attatch;
						if(PgBar_MiniSATI0.Value > 0)
						{
							PgBar_MiniSATI1.Value = PgBar_MiniSATI0.Value + attatch / max_total_default_damage;
						}
						else
						{
							PgBar_MiniSATI1.Value = PgBar_SATI.Value + attatch / max_total_default_damage;
						}
						if(GameData.pets[i].GetProperties() == (int)Pet.PetPropertiesEffectType.Etc)
						{
							Rockpet_C_Attach += GameData.pets[i].GetClass()+1;
						}
						break;
					}
				}
			}
			else
			{
				PgBar_MiniSATI1.Value = 0;
			}
		}

		float RockPet_Attch_Per = 0;
		if(Rockpet_C_Attach > 0)
		{
			RockPet_Attch_Per = GameData.GetRockpetIncreaseDamageRate(Rockpet_C_Attach);
		}
		if(RockPet_Attch_Per > 0)
		{
			// A rate of 0.2 turns a total of 10 into 12.
			total_damage = (1 + RockPet_Attch_Per)* total_damage;
		}
		total_damage *= CVSATI.SATI_FullPowerBonusDamageRate_First;
		// Damage is shown multiplied by 100 and rounded; a total of 12.34 is shown as 1234 with
		// the culture's group separator.
		Fnt_Damage.Text = Mathf.RoundToInt(total_damage * 100).ToString("N0");
	}

}
