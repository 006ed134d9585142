/// <summary>
/// Stages of the game, from app start and intro to playing or paused.
/// </summary>
public enum GameState {
	AppStart,
	Intro,
	GameTitle,
	Playing,
	Paused
}
