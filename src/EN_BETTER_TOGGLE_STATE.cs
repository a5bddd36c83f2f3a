/// <summary>
/// Toggle selection state where SELECT is 0 and UNSELECT follows as 1.
/// </summary>
public enum EN_BETTER_TOGGLE_STATE
{

    SELECT = 0,

        UNSELECT,

}
