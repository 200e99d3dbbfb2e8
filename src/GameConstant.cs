/// <summary>
/// Holds one static int, counter, zero at start and kept across scene loads.
/// </summary>
public class GameConstant {

	public static int counter;
}
