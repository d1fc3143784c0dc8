namespace MyGame
{
	// Item categories; names match the database tables and the prefs keys built from ToString().
	public enum Category
	{
		Dress,
		Top,
		Pant,
		Bag,
		Hair,
		Shoes,
		Accessory,
		Beach,
		Jewellery,
		Prop
	}
}
