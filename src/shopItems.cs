/// <summary>
/// Shop pack names; each one's position picks its price in Global's static constructor.
/// </summary>
public enum shopItems {
	Coins20000,
	Coins50000,
	Coins250000,
	Coins1200000,
	Life3,
	Life8,
	Life20,
	Life50
}
