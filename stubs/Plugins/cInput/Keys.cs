// Stand-in for the cInput asset (Roidz): Keys, the names cInput gives to the first pad's buttons and directions.
// cInput maps the buttons to KeyCodes (Xbox1A = JoystickButton0, B = 1, X = 2, BumperLeft/Right = 4/5,
// Back = 6, Start = 7); the stick and trigger directions are axes, no key here.
public static class Keys
{
	public const string Xbox1A = "Xbox1A";
	public const string Xbox1B = "Xbox1B";
	public const string Xbox1X = "Xbox1X";
	public const string Xbox1Back = "Xbox1Back";
	public const string Xbox1Start = "Xbox1Start";
	public const string Xbox1BumperLeft = "Xbox1BumperLeft";
	public const string Xbox1BumperRight = "Xbox1BumperRight";
	public const string Xbox1LStickUp = "Xbox1LStickUp";
	public const string Xbox1LStickDown = "Xbox1LStickDown";
	public const string Xbox1LStickLeft = "Xbox1LStickLeft";
	public const string Xbox1LStickRight = "Xbox1LStickRight";
	public const string Xbox1TriggerRight = "Xbox1TriggerRight";
}
