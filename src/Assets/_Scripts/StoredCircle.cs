/// <summary>
/// The saved slot: a circle kept for later.  Unlike a satellite
/// it is only reset, never given a new number, so it shows empty then
/// </summary>
public class StoredCircle : SevenCircle {

	public override void ResetCircle() {
		base.ResetCircle ();
		SetCircle ();
	}
}
