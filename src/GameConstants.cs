/// <summary>
/// Values the menu sets for gameplay: HouseNo is the house whose door DoorOpenBtnPressed opens.
/// </summary>
public static class GameConstants
{
    public static int HouseNo = 0;
}
