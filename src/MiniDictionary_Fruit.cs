/*
 * Fills the fruit panel of the dictionary popup. It maps the entry index to an enemy type, reads
 * that type's life, speed and damage at the given level, scales and prints them, and tints the
 * sprite by whether the fruit was found. It then asks MessageBox_Dictionary to remap the index and
 * has the parent MiniBox_Dictionary set the title and note with it.
 */
using UnityEngine;

public class MiniDictionary_Fruit : MonoBehaviour {

	public PackedSprite Ps_Fruits;
	public SpriteText Fnt_Energy;
	public SpriteText Fnt_Speed;
	public SpriteText Fnt_Damage;

	public void DictionaryInfo(int index, bool isFind, int curLevel)
	{
		float energy = 0;
		float speed = 0;
		float damage = 0;

		Ps_Fruits.PlayAnim(index);

		EnemiesType type = GetEnemiesType(index);
		// Life is shown times 40 and damage times 100, so a life of 2.5 prints 100 and a damage of
		// 0.3 prints 30; speed is printed unscaled.
		energy = CVEnemiesAbilities.GetEnemyLife(0, type, curLevel);
		speed = CVEnemiesAbilities.GetEnemySpeed(0, type, curLevel);
		damage = CVEnemiesAbilities.GetEnemyDamage(0, type, curLevel);


		//40 ~ energy "int으로"
		energy *= 40;
		//damage
		damage *= 100;

		if(isFind)
		{
			Ps_Fruits.Color = Color.white;
		}
		else
		{
			// Unfound fruits keep the same animation frame but are tinted black.
			Ps_Fruits.Color = Color.black;
		}
		

		// A value of zero or less prints the localized UIALittle text instead of a number.
		if(energy > 0)
		{
			Fnt_Energy.Text = energy.ToString ();
		}
		else
		{
			Fnt_Energy.Text = Localization.instance.Get("UIALittle");
		}

		if(speed > 0)
		{
			Fnt_Speed.Text = speed.ToString();
		}
		else
		{
			Fnt_Speed.Text = Localization.instance.Get("UIALittle");
		}

		if(damage > 0)
		{
			Fnt_Damage.Text = damage.ToString();
		}
		else
		{
			Fnt_Damage.Text = Localization.instance.Get("UIALittle");
		}
		
		// Requires a parent transform; title and note are set only when that parent is a
		// MiniBox_Dictionary and a MessageBox_Dictionary exists.
		MiniBox_Dictionary parent = transform.parent.GetComponent<MiniBox_Dictionary>(); 
		if(parent != null)
		{
			MessageBox_Dictionary temp = FindObjectOfType(typeof(MessageBox_Dictionary)) as MessageBox_Dictionary;
			if(temp != null)
			{
				// Title and note use the remapped index, while the sprite and stats use the
				// original one.
				int newIndex = temp.IndexFixForFruit(index);
				parent.SetTitle(CV.Dictionary.FRUIT, newIndex, isFind);

				parent.SetNote(CV.Dictionary.FRUIT, newIndex);
			}
		}
	}

	private EnemiesType GetEnemiesType(int index)
	{
		EnemiesType type = EnemiesType.Apple;
		
		// Runs of three indices share one type, so 4, 5 and 6 all give AppleHard; any index above
		// 49 falls back to Apple.
		switch(index)
		{
		case 0:
			type = EnemiesType.TutorialApple0;
			break;
			
		case 1:	case 2:	case 3:
			type = EnemiesType.Apple;
			break;
		case 4:	case 5:	case 6:
			type = EnemiesType.AppleHard;
			break;
		case 7:	case 8:	case 9:
			type = EnemiesType.Pear;
			break;
		case 10:	case 11:	case 12:
			type = EnemiesType.Orange;
			break;
		case 13:	case 14:	case 15:
			type = EnemiesType.Strawberry;
			break;
		case 16:	case 17:	case 18:
			type = EnemiesType.Pineapple;
			break;
		case 19:	case 20:	case 21:
			type = EnemiesType.Watermelon;
			break;
		case 22:
			type = EnemiesType.Banana;
			break;
		case 23:
			type = EnemiesType.StarFruit;
			break;

		case 24:
			type = EnemiesType.DropShipApple;
			break;
		case 25:
			type = EnemiesType.DropShipOrange;
			break;
		case 26:
			type = EnemiesType.DropShipStrawberry;
			break;
		case 27:
			type = EnemiesType.DropShipPineapple;
			break;
		case 28:
			type = EnemiesType.DropShipWatermelon;
			break;
			
		case 29: case 30: case 31:
			type = EnemiesType.BossApple;
			break;
		case 32: case 33: case 34:
			type = EnemiesType.BossPear;
			break;
		case 35: case 36: case 37:
			type = EnemiesType.BossAppleHard;
			break;
		case 38: case 39: case 40:
			type = EnemiesType.BossOrange;
			break;
		case 41: case 42: case 43:
			type = EnemiesType.BossStrawberry;
			break;
		case 44: case 45: case 46:
			type = EnemiesType.BossPineapple;
			break;
		case 47: case 48: case 49:
			type = EnemiesType.BossWatermelon;
			break;
		}

		return type;
	}
}
