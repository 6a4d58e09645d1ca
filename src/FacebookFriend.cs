public class FacebookFriend {
	
	//One Friend info - Facebook

	public string ID;  // user ID - facebook
	public string UserName ; // facebook user name
	public string ImageURL ; // image file
	//Stage info
	public int Normal_Episode = -1;
	/// <summary>
	/// -1 means no stage progress is known for this friend; both constructors reset all four fields
	/// to it.
	/// </summary>
	public int Normal_Stage = -1; 
	public int Hard_Episode = -1;
	public int Hard_Stage = -1;
	
	public FacebookFriend(string TmpID, string TmpUserName, string TmpImageURL)
	{
		ID = TmpID;
		UserName = TmpUserName;
		ImageURL = TmpImageURL;
		
		
		Normal_Episode = -1;
		Normal_Stage = -1; 
		Hard_Episode = -1;
		Hard_Stage = -1;
	}

	public FacebookFriend()
	{
		// A friend made without arguments gets ID "0" and empty name and image, never null
		// strings.
		ID = "0";
		UserName = string.Empty;
		ImageURL = string.Empty;
		
		Normal_Episode = -1;
		Normal_Stage = -1; 
		Hard_Episode = -1;
		Hard_Stage = -1; 
	}

}
