/// <summary>
/// The kinds of item that an item icon shows.
/// </summary>
public enum eItemCategory
{
	mat,		// Material.
	gift,		// Gift.
	gem,		// Gem.
}
