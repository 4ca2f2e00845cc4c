/// <summary>
/// The item kinds whose counts Global keeps: Life and bsc.
/// </summary>
public enum ItemsEnum {
	Life,
	bsc
}
