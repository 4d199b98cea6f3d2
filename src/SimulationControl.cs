using System;

/// <summary>
/// When the current match, played or simulated, started. GameControl sets it in Start.
/// </summary>
public static class SimulationControl
{
    public static DateTime startTime;
}
