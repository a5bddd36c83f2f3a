/// <summary>
/// Two dragon nest states: Challenging is 0 and Challenged is 1.
/// </summary>
public enum DragonNestStatus
{

    Challenging = 0,

    Challenged = 1,

}
