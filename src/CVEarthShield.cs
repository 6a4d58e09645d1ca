/// <summary>
/// Returns a float for an earth level by handing the level and a fixed table of 62 values to
/// FrequencyFunction.GetValueInArray, which decides how the level maps to an entry. Nothing is
/// stored between calls; the table is rebuilt each time.
/// </summary>
public struct CVEarthShield
{
    public static float GetHP(int EarthLevel)
    {
		float retval = 0f;

		// The inline comments group the entries ten per level band, with two in the last band.
		// Values rise from 1 to 2614.5, so keep entries in level order when editing.
		float[] my1DimArrayValue = {
										//EL1~10
										1,
										1.2f,
										1.5f,
										2,
										2.5f,
										3.1f,
										3.7f,
										4.6f,
										5.5f,
										6.5f
			
										//EL11~20
									,	7.5f,
										9,
										10.5f,
										12.1f,
										13.8f,
										16.2f,
										18.6f,
										21.2f,
										23.8f,
										27.5f
			
										//EL21~30
									,	31.3f,
										35.3f,
										39.4f,
										45.1f,
										50.9f,
										57,
										63.4f,
										72,
										80.9f,
										90.2f
			
										//EL31~40
									,	99.8f,
										112.9f,
										126.4f,
										140.5f,
										155.1f,
										174.8f,
										195.3f,
										216.5f,
										238.5f,
										268.3f
			
										//EL41~50
									,	299.1f,
										331.1f,
										364.3f,
										409,
										455.4f,
										503.6f,
										553.5f,
										620.7f,
										690.4f,
										762.8f
			
										//EL51~60
									,	837.8f,
										938.7f,
										1043.5f,
										1152.2f,
										1264.8f,
										1416.4f,
										1573.7f,
										1736.9f,
										1906,
										2133.4f

										//EL61~62
									,	2369.6f,
										2614.5f

			};

		if(my1DimArrayValue != null)
		{
			retval = FrequencyFunction.GetValueInArray(EarthLevel, my1DimArrayValue);
        }

		return retval;
    }

}
