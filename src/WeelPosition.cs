/// <summary>
/// Four corner places for a wheel, stored in WheelCar.weelPosition by Scenes.Wheel.
/// </summary>
public enum WeelPosition {
    LEFT_FORWARD,
    LEFT_BACK,
    RIGHT_FORWARD,
    RIGHT_BACK
}
