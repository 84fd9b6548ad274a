// Stand-in for the local notifications package (a device service: a plain stand-in). Scheduling
// records the notification's name.
using System.Collections.Generic;

namespace Area730.Examples
{
    public class ExampleSceneController
    {
        public static readonly List<string> scheduled = new List<string>();
        public void ScheduleFromList(string name) => scheduled.Add(name);
    }

    public class IOSExampleSceneController { }
}
