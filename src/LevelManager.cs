/// <summary>
/// Holds enemy-count fields for a level and computes a total enemy count from the level index.
/// </summary>
public class LevelManager {
	
	const float MIN_ENEMIES = 40;
	const float MAX_ENEMIES = 500;
	
	enum GameMode {
		Level,
		Endless
	}
	GameMode CurrentMode;
	
	float LevelNumber;
	float TotalEnemyCount;
	float SingleEnemyCount;
	float GroupEnemyCount;
	float GroundEnemyCount;
	
	
	public LevelManager() {
		
	}
	
	
	public void generateLevelInfo() {
		for (int i = 1; i < Constant.TOTAL_LEVELS; i++) {
			// Integer division runs before adding to the float minimum: i=4 gives (16+4)/8=2, so
			// the total is 42.
			TotalEnemyCount=MIN_ENEMIES+((i*i+i)/8);
		}
		
	}
	
}
