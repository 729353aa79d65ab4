/// <summary>
/// Reference resolution the game is laid out for (portrait 1080 x 1920).
/// </summary>
public class Util {
	public static float myReferenceWidth = 1080f;
	public static float myReferenecHieght = 1920f;
}
