/// <summary>
/// Keeps the device identifier's lowercase MD5 hex, computed once before first use.
/// </summary>
public class IndexGreatUUID {

	public static string jiamistr = Global.jiami (Global.UUID);
}
