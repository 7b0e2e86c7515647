// Stand-in for Wwise, which is not here: posting an event prints its name.
namespace AK.Wwise;

public record Event(string name)
{
    public void Post(UnityEngine.GameObject gameObject) => System.Console.WriteLine("sound " + name);
}
