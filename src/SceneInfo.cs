/// <summary>
/// Build indices of the scenes, as Application.loadedLevel and LoadLevel(Async) use them.
/// Scene 1 (preload) and scene 4 (loading) are only loaded by number.
/// </summary>
public enum SceneInfo
{
	Title = 0,		// first scene: login form; the back key is ignored here
	Lobby = 2,		// home screen and stage map
	Stage = 3,		// in-game
	Cartoon = 5,	// cut-scene comic
	HomeMap = 6,	// house, furniture, farming
}
