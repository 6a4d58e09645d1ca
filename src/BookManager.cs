/*
 * Keeps per-category collections of integer IDs in PlayerPrefs, each stored as encrypted JSON
 * holding one object that maps the prefixed category name to an array of IDs.
 * AddObjectToCollection reads, decrypts and decodes that object, recreating an empty one through
 * InitCollection when nothing decodes, then appends the ID if it is new and writes the
 * re-encrypted JSON back. IsExistPetInCollect answers membership and, for the "Enemies" category,
 * migrates an older "collection_Enemy" record by converting its IDs with ConvertNewTypeForEnemy
 * and re-adding them through AddObjectToCollection before deleting the old key.
 * GetCountOfObjectInCollection counts entries, RemoveCollection blanks a category, and
 * GetDictionaryEnemyType maps an enemy type plus its skin index to a dictionary entry.
 */
using UnityEngine;
using System.Collections;
using Procurios.Public;

public class BookManager : MonoBehaviour 
{
	public static void AddObjectToCollection( string objectCategory, int objectType )
	{
		// The prefixed string, e.g. "Enemies" becoming "collection_Enemies", is both the
		// PlayerPrefs key and the key inside the stored JSON object, so every method here must
		// apply the same prefix.
		objectCategory = Mng_Text.CombineString( new string[] {"collection_" , objectCategory });

		string collectionString = PlayerPrefs.GetString( objectCategory, string.Empty );
		string decryptCollectionString = Encryptor.GetDecryptString( collectionString );

		// When nothing readable is stored, InitCollection writes an empty collection and returns
		// its unencrypted JSON, so decoding below always has input.
		if( string.IsNullOrEmpty(decryptCollectionString) )
		{
			decryptCollectionString = InitCollection( objectCategory );
		}

		// JsonDecode returns an object; the "as" cast yields null for anything that is not a JSON
		// object.
		Hashtable arrayObj  = JSON.JsonDecode(decryptCollectionString) as Hashtable;
		// Data that does not decode to an object is overwritten by a fresh empty collection, so
		// its old contents are lost.
		if( arrayObj == null )
		{
			decryptCollectionString = InitCollection( objectCategory );
			arrayObj  = JSON.JsonDecode(decryptCollectionString) as Hashtable;
		}

		if( arrayObj != null )
		{
			// A missing category key gives null and skips the add entirely.
			ArrayList collectArray = (ArrayList)arrayObj[objectCategory];
			if(collectArray != null)
			{
				// 중복 체크.
				bool isNotSame = true;
				for( int i = 0; i < collectArray.Count; i++ )
				{
					// Convert.ToInt32 lets numbers produced by the JSON parser compare equal to
					// plain ints added earlier in the same session.
					if( objectType == System.Convert.ToInt32( collectArray[i] ) )
					{
						isNotSame = false;
						break;
					}
				}
				
				// Only a new ID causes re-encoding and a PlayerPrefs write; a duplicate leaves the
				// stored string untouched.
				if( isNotSame )
				{
					// 배열 오브젝트에 오브젝트를 추가함.
					collectArray.Add(objectType);
					arrayObj[ objectCategory ] = collectArray;
					
					// 문자열로 변환
					decryptCollectionString = JSON.JsonEncode(arrayObj);
					// Encrypt before storing so the saved value has the same form that
					// GetDecryptString expects on the next read.
					collectionString = Encryptor.GetEncryptString( decryptCollectionString );
					PlayerPrefs.SetString( objectCategory , collectionString );
				}
			}
		}

		// GameData.SaveGameData runs after every call, even when nothing was added, except while
		// Mng_MainTutorial reports a tutorial; a missing tutorial instance counts as no tutorial.
		bool isOn = false;
		if( Mng_MainTutorial.Instance != null ) isOn = Mng_MainTutorial.Instance.IsTutorial;
		if( !isOn ) GameData.SaveGameData();
	}

	/// <summary>
	/// Expects an already prefixed category; stores an encrypted object holding an empty array
	/// under it and returns the plain JSON so the caller can decode it without decrypting again.
	/// </summary>
	private static string InitCollection( string objectCategory )
	{
		Hashtable applesJSObject = new Hashtable();		
		ArrayList appleList = new ArrayList();		
		applesJSObject [objectCategory] = appleList;

		string returnString = JSON.JsonEncode( applesJSObject );
		string encryptString = Encryptor.GetEncryptString( returnString );

		PlayerPrefs.SetString( objectCategory, encryptString );

		return returnString;
	}

	/// <summary>
	/// Returns whether objectType is stored in the category; a missing or empty collection gives
	/// false without creating one, except for the Enemies migration path below.
	/// </summary>
	public static bool IsExistPetInCollect( string objectCategory, int objectType )
	{
		bool isOldType = false;

		objectCategory = Mng_Text.CombineString( new string[] {"collection_" , objectCategory });

		string collectionString = PlayerPrefs.GetString( objectCategory, string.Empty );
		string decryptCollectionString = Encryptor.GetDecryptString( collectionString );
		
		if( string.IsNullOrEmpty(decryptCollectionString) )
		{
			// 버전 체크용 코드 시작.
			if(string.Equals(objectCategory,"collection_Enemies"))
			{
				// Only the Enemies category falls back to the older "collection_Enemy" record;
				// every other empty category returns false.
				string collectionStringOld = PlayerPrefs.GetString( "collection_Enemy", string.Empty );
				decryptCollectionString = Encryptor.GetDecryptString( collectionStringOld );
				
				if( string.IsNullOrEmpty(decryptCollectionString) )
				{
					return false;
				}
				else
				{
					// The old record's JSON key is "collection_Enemy", so the lookup key must
					// switch with the source.
					objectCategory = "collection_Enemy";
					// 값이 변경된 튜닝파일을 체크한 다음, 기본값 튜닝파일을 체크함.
					objectType = ConvertOldTypeForEnemy(objectType);
					// The queried ID is translated into the old numbering before the search, e.g.
					// 40 becomes 1, so it can match entries in the old list.
					isOldType = true;
				}
			}
			else
			{
				return false;
			}
			// 버전 체크용 코드 끝.
		}

		bool isExist = false;

		// isExist is decided against whichever list was loaded, before any migration happens.
		Hashtable arrayObj  = JSON.JsonDecode(decryptCollectionString) as Hashtable;
		if( arrayObj != null )
		{
			ArrayList collectArray = (ArrayList)arrayObj[objectCategory];
			if(collectArray != null)
			{
				// 중복 체크.
				for( int i = 0; i < collectArray.Count; i++ )
				{
					if( objectType == System.Convert.ToInt32( collectArray[i] ) )
					{
						isExist = true;
						break;
					}
				}
				
				// Migration re-adds every old entry under the new numbering, e.g. a stored 1 is
				// added as 40; each AddObjectToCollection call saves on its own, and deleting the
				// old key afterwards stops the migration from running again.
				if(isOldType)
				{
					// 변경된 튜닝파일 버전이면, 로컬 파일을 일괄 변경함.
					for( int i = 0; i < collectArray.Count; i++ )
					{
						AddObjectToCollection("Enemies", ConvertNewTypeForEnemy(System.Convert.ToInt32(collectArray[i])));
					}
					
					PlayerPrefs.DeleteKey("collection_Enemy");
				}
			}
		}
		
		return isExist;
	}

	/// <summary>
	/// Maps an ID from the newer numbering to the older one, e.g. 40 to 1 and 0 to 1000; any
	/// unlisted value is returned unchanged. Its cases are the exact inverse of
	/// ConvertNewTypeForEnemy.
	/// </summary>
	static int ConvertOldTypeForEnemy(int curType)
	{
		int newType = curType;

		switch(curType)
		{
		case 10:
		{
			newType = 0;
		}
			break;
		case 40:
		{
			newType = 1;
		}
			break;
		case 60:
		{
			newType = 2;
		}
			break;
		case 50:
		{
			newType = 3;
		}
			break;
		case 70:
		{
			newType = 4;
		}
			break;
		case 80:
		{
			newType = 5;
		}
			break;
		case 90:
		{
			newType = 7;
		}
			break;
		case 35:
		{
			newType = 8;
		}
			break;
		case 30:
		{
			newType = 9;
		}
			break;
		case 1000:
		{
			newType = 100;
		}
			break;
		case 1030:
		{
			newType = 101;
		}
			break;
		case 1050:
		{
			newType = 102;
		}
			break;
		case 1040:
		{
			newType = 103;
		}
			break;
		case 1060:
		{
			newType = 104;
		}
			break;
		case 100:
		{
			newType = 200;
		}
			break;
		case 110:
		{
			newType = 201;
		}
			break;
		case 130:
		{
			newType = 202;
		}
			break;
		case 120:
		{
			newType = 203;
		}
			break;
		case 140:
		{
			newType = 204;
		}
			break;
		case 20:
		{
			newType = 500;
		}
			break;
		case 0:
		{
			newType = 1000;
		}
			break;
		}

		return newType;
	}

	/// <summary>
	/// Maps an ID from the older numbering to the newer one, e.g. 1 to 40 and 1000 to 0; unlisted
	/// values pass through unchanged.
	/// </summary>
	static int ConvertNewTypeForEnemy(int oldType)
	{
		int newType = oldType;
		
		switch(oldType)
		{
		case 0:
		{
			newType = 10;
		}
			break;
		case 1:
		{
			newType = 40;
		}
			break;
		case 2:
		{
			newType = 60;
		}
			break;
		case 3:
		{
			newType = 50;
		}
			break;
		case 4:
		{
			newType = 70;
		}
			break;
		case 5:
		{
			newType = 80;
		}
			break;
		case 7:
		{
			newType = 90;
		}
			break;
		case 8:
		{
			newType = 35;
		}
			break;
		case 9:
		{
			newType = 30;
		}
			break;
		case 100:
		{
			newType = 1000;
		}
			break;
		case 101:
		{
			newType = 1030;
		}
			break;
		case 102:
		{
			newType = 1050;
		}
			break;
		case 103:
		{
			newType = 1040;
		}
			break;
		case 104:
		{
			newType = 1060;
		}
			break;
		case 200:
		{
			newType = 100;
		}
			break;
		case 201:
		{
			newType = 110;
		}
			break;
		case 202:
		{
			newType = 130;
		}
			break;
		case 203:
		{
			newType = 120;
		}
			break;
		case 204:
		{
			newType = 140;
		}
			break;
		case 500:
		{
			newType = 20;
		}
			break;
		case 1000:
		{
			newType = 0;
		}
			break;
		}
		
		return newType;
	}

	/// <summary>
	/// Read-only: returns 0 when the category is missing, empty, not a JSON object or lacks its
	/// array, and never creates a collection.
	/// </summary>
	public static int GetCountOfObjectInCollection( string objectCategory )
	{
		objectCategory = Mng_Text.CombineString( new string[] {"collection_" , objectCategory });
		string collectionString = PlayerPrefs.GetString( objectCategory, string.Empty );
		string decryptCollectionString = Encryptor.GetDecryptString( collectionString );

		int count = 0;
		if( !string.IsNullOrEmpty(decryptCollectionString) )
		{
			Hashtable arrayObj  = JSON.JsonDecode(decryptCollectionString) as Hashtable;
			if( arrayObj != null )
			{
				ArrayList collectArray = (ArrayList)arrayObj[objectCategory];
				if(collectArray != null)
				{
					count = collectArray.Count;
				}
			}
		}

		return count;
	}

	public static void RemoveCollection( string objectCategory )
	{
		objectCategory = Mng_Text.CombineString( new string[] {"collection_" , objectCategory });
		// Writes an empty string rather than deleting the key.
		PlayerPrefs.SetString( objectCategory, string.Empty );
	}

	/// <summary>
	/// Picks the dictionary entry from the enemy type and the skin string from
	/// CVSkeleton.GetSkinIndex. Regular fruits use skins "1","4","7" for the base form, "2","5","8"
	/// for the second form and any other string for the third, so Orange with skin "5" gives
	/// BaseballOrange. Bosses test only "1" and "2", and everything else falls to the third form.
	/// </summary>
	public static DictionaryEnemyType GetDictionaryEnemyType( EnemiesType enemyType, int Episode, int Stage ) 
	{
		// Apple is also the result for Kiwano, the Golden types and any type without a case, since
		// those leave the default in place.
		DictionaryEnemyType returnvalue = DictionaryEnemyType.Apple;

		string SkinIndex = CVSkeleton.GetSkinIndex( enemyType, Episode, Stage );

		switch( enemyType )
		{
		
		case EnemiesType.Apple : 
			if( SkinIndex.Equals("1") || SkinIndex.Equals("4") || SkinIndex.Equals("7") )
				returnvalue = DictionaryEnemyType.Apple;
			else if( SkinIndex.Equals("2") || SkinIndex.Equals("5") || SkinIndex.Equals("8") )
				returnvalue = DictionaryEnemyType.OfficeApple;
			else 
				returnvalue = DictionaryEnemyType.PoliceApple;
			break;

		case EnemiesType.Orange :
			if( SkinIndex.Equals("1") || SkinIndex.Equals("4") || SkinIndex.Equals("7") )
				returnvalue = DictionaryEnemyType.Orange;
			else if( SkinIndex.Equals("2") || SkinIndex.Equals("5") || SkinIndex.Equals("8") )
				returnvalue = DictionaryEnemyType.BaseballOrange;
			else 
				returnvalue = DictionaryEnemyType.FootballOrange;
			break;

		case EnemiesType.Pineapple :
			if( SkinIndex.Equals("1") || SkinIndex.Equals("4") || SkinIndex.Equals("7") )
				returnvalue = DictionaryEnemyType.Pineapple;
			else if( SkinIndex.Equals("2") || SkinIndex.Equals("5") || SkinIndex.Equals("8") )
				returnvalue = DictionaryEnemyType.DJPineapple;
			else 
				returnvalue = DictionaryEnemyType.ReggaePineapple;
			break;
		case EnemiesType.Strawberry :
			if( SkinIndex.Equals("1") || SkinIndex.Equals("4") || SkinIndex.Equals("7") )
				returnvalue = DictionaryEnemyType.Strawberry;
			else if( SkinIndex.Equals("2") || SkinIndex.Equals("5") || SkinIndex.Equals("8") )
				returnvalue = DictionaryEnemyType.SnowBoarderStrawberry;
			else 
				returnvalue = DictionaryEnemyType.PilotStrawberry;
			break;

		case EnemiesType.Watermelon :
			if( SkinIndex.Equals("1") || SkinIndex.Equals("4") || SkinIndex.Equals("7") )
				returnvalue = DictionaryEnemyType.Watermelon;
			else if( SkinIndex.Equals("2") || SkinIndex.Equals("5") || SkinIndex.Equals("8") )
				returnvalue = DictionaryEnemyType.PainterWatermelon;
			else 
				returnvalue = DictionaryEnemyType.ChefWatermelon;
			break;
		
		case EnemiesType.Banana :
			returnvalue = DictionaryEnemyType.Banana;
			break;
		
		case EnemiesType.Kiwano :
			break;
		
		case EnemiesType.StarFruit :
			returnvalue = DictionaryEnemyType.StarFruit;
			break;
		
		case EnemiesType.Peach :
			returnvalue = DictionaryEnemyType.Peach;
			break;
		
		case EnemiesType.Pear :
			if( SkinIndex.Equals("1") || SkinIndex.Equals("4") || SkinIndex.Equals("7") )
				returnvalue = DictionaryEnemyType.Pear;
			else if( SkinIndex.Equals("2") || SkinIndex.Equals("5") || SkinIndex.Equals("8") )
				returnvalue = DictionaryEnemyType.DiggerPear;
			else 
				returnvalue = DictionaryEnemyType.FarmerPear;
			break;
		
		case EnemiesType.BossApple :
			if( SkinIndex.Equals("1"))
				returnvalue = DictionaryEnemyType.Boss_Apple;
			else if( SkinIndex.Equals("2") )
				returnvalue = DictionaryEnemyType.Boss_BossApple;
			else 
				returnvalue = DictionaryEnemyType.Boss_CaptainApple;
			break;
		
		case EnemiesType.BossOrange :
			if( SkinIndex.Equals("1"))
				returnvalue = DictionaryEnemyType.Boss_Orange;
			else if( SkinIndex.Equals("2") )
				returnvalue = DictionaryEnemyType.Boss_BaseballOrange;
			else 
				returnvalue = DictionaryEnemyType.Boss_FootballOrange;
			break;
		
		case EnemiesType.BossPineapple :
			if( SkinIndex.Equals("1"))
				returnvalue = DictionaryEnemyType.Boss_Pineapple;
			else if( SkinIndex.Equals("2") )
				returnvalue = DictionaryEnemyType.Boss_DJPineapple;
			else 
				returnvalue = DictionaryEnemyType.Boss_ReggaePineapple;
			break;
		
		case EnemiesType.BossStrawberry :
			if( SkinIndex.Equals("1"))
				returnvalue = DictionaryEnemyType.Boss_Strawberry;
			else if( SkinIndex.Equals("2") )
				returnvalue = DictionaryEnemyType.Boss_SnowBoarderStrawberry;
			else 
				returnvalue = DictionaryEnemyType.Boss_PilotStrawberry;
			break;
		
		case EnemiesType.BossWatermelon :
			if( SkinIndex.Equals("1"))
				returnvalue = DictionaryEnemyType.Boss_Watermelon;
			else if( SkinIndex.Equals("2") )
				returnvalue = DictionaryEnemyType.Boss_PainterWatermelon;
			else 
				returnvalue = DictionaryEnemyType.Boss_ChefWatermelon;
			break;
		
		case EnemiesType.BossAppleHard :
			if( SkinIndex.Equals("1"))
				returnvalue = DictionaryEnemyType.Boss_BigApple;			
			else if( SkinIndex.Equals("2"))
				returnvalue = DictionaryEnemyType.Boss_GeneralBigApple;			
			else
				returnvalue = DictionaryEnemyType.Boss_CommanderBigApple;		
			break;
		
		case EnemiesType.BossPear :
			if( SkinIndex.Equals("1"))
				returnvalue = DictionaryEnemyType.Boss_Pear;
			else if( SkinIndex.Equals("2") )
				returnvalue = DictionaryEnemyType.Boss_MinerPear;
			else 
				returnvalue = DictionaryEnemyType.Boss_FarmerPear;
			break;
		
		case EnemiesType.DropShipApple :
			returnvalue = DictionaryEnemyType.Ship_Apple;
			break;
		
		case EnemiesType.DropShipOrange :
			returnvalue = DictionaryEnemyType.Ship_Orange;
			break;
		
		case EnemiesType.DropShipPineapple :
			returnvalue = DictionaryEnemyType.Ship_Pineapple;
			break;
		
		case EnemiesType.DropShipStrawberry :
			returnvalue = DictionaryEnemyType.Ship_Strawberry;
			break;
		
		case EnemiesType.DropShipWatermelon :
			returnvalue = DictionaryEnemyType.Ship_Watermelon;
			break;
		
		case EnemiesType.GoldenApple :
		case EnemiesType.GoldenOrange :
		case EnemiesType.GoldenPineapple :
		case EnemiesType.GoldenStrawberry :
		case EnemiesType.GoldenWatermelon :
		case EnemiesType.GoldenAppleBig:
			break;
		
		case EnemiesType.AppleHard :
			if( SkinIndex.Equals("1") || SkinIndex.Equals("4") || SkinIndex.Equals("7"))
				returnvalue = DictionaryEnemyType.BigApple;
			else if( SkinIndex.Equals("2") || SkinIndex.Equals("5") || SkinIndex.Equals("8"))
				returnvalue = DictionaryEnemyType.SoldierBigApple;
			else
				returnvalue = DictionaryEnemyType.RangerBigApple;	
			break;
		
		//튜토리얼때만 생성되는 가상의 몹
		case EnemiesType.TutorialApple0 :
			returnvalue = DictionaryEnemyType.TutorialApple;
			break;
		case EnemiesType.TutorialApple1 :
			returnvalue = DictionaryEnemyType.Apple;
			break;
		case EnemiesType.TutorialApple2 :
			returnvalue = DictionaryEnemyType.BigApple;
			break;
		}
		return returnvalue;
	}
}
