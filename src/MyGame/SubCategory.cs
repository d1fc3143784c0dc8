namespace MyGame
{
	// Item sub-categories; ToString() is compared with the database column category.
	public enum SubCategory
	{
		Casual,
		Formal,
		Events,
		Sporty,
		Beach,
		Party,
		Shop
	}
}
