/// <summary>
/// A gear item's stats, shown by BikeStatsUI.
/// </summary>
public class VehicleStats : Stats
{
	public string itemName;
	public int perf;
	public int weight;
}
