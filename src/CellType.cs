/// <summary>
/// Cell kinds where None is -1, so Axe is 0 and Dragon is 8.
/// </summary>
public enum CellType
{
    None = -1,
    Axe,
    Spear,
    Blade,
    Lu,
    Lin,
    Song,
    Sky,
    Hall,
    Dragon
}
