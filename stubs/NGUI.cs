// Stand-in for NGUI, which needs the engine: a label only holds its text.

/// <summary>An NGUI text label.</summary>
public class UILabel
{
    public string text;
}
