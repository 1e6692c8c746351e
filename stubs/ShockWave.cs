// Stand-in for the shock wave screen effect, not its code: it prints the wave it is asked to start.
using System.Globalization;
using UnityEngine;

public class ShockWave
{
    static readonly ShockWave instance = new ShockWave();

    public static ShockWave Get() => instance;

    public void StartIt(Vector3 position, bool flag, float value1, float value2, float value3, float value4)
        => Engine.Print(string.Format(CultureInfo.InvariantCulture, "shock wave at {0} ({1}, {2}, {3}, {4}, {5})", position, flag, value1, value2, value3, value4));
}
