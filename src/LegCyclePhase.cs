/// <summary>
/// Lists four phases, Stance through Land, numbered 0 to 3.
/// </summary>
public enum LegCyclePhase
{
	Stance,
	Lift,
	Flight,
	Land
}
