/*
 * Drives the login screen with text commands and checks the dumped labels: each LogIn click with a
 * missing ID or password replaces the prompt label.
 */
using Xunit;

public class LoginTests
{
	[Fact]
	public void LoginFormChecksItsFieldsAndSpaceGoesOn()
	{
		using (GameSession game = new GameSession())
		{
			string screen = game.Run("dump");
			Assert.Contains("label \"ID    : \"", screen);
			Assert.Contains("label \"PW  : \"", screen);
			Assert.Contains("label \"Please log in.\"", screen);

			screen = game.Run("click LogIn", "dump");
			Assert.Contains("label \"Please enter the ID\"", screen);

			screen = game.Run("type 0 admin", "click LogIn", "dump");
			Assert.Contains("field 0 \"admin\"", screen);
			Assert.Contains("label \"Please enter the Password\"", screen);

			screen = game.Run("type 1 wrong", "click LogIn", "dump");
			Assert.Contains("label \"Please enter the Password\"", screen);
			// A wrong password still shows the password prompt and leaves the scene at 0; only
			// Space plus five frames reach scene 5.
			Assert.Contains("scene 0 ", screen);

			screen = game.Run("key Space", "frames 5", "dump");
			Assert.Contains("scene 5 ", screen);
		}
	}
}
