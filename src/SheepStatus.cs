using System;

// A sheep's birth time (UTC) and life state.
public class SheepStatus : FieldItemStatus
{
	public DateTime birthtime;
	public SheepState state;
}
