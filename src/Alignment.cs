/// <summary>
/// Names one of three horizontal alignments.
/// </summary>
public enum Alignment
{
	Left,
	Center,
	Right
}
