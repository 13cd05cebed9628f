/// <summary>
/// The gun's state in a level: idle lets the player aim and shoot, shooting covers a shot in flight
/// (and the frozen level details), reloading covers a reload.
/// </summary>
public enum GunStateProp
{
	idle,
	shooting,
	reloading
}
