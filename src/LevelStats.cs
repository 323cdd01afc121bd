/// <summary>
/// A course item's stats, shown by RaceStatsUI. The item's GameObject is named after the course scene.
/// </summary>
public class LevelStats : Stats
{
	public string itemName;
}
