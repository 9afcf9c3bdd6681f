// Stand-in for Firebase Test Lab's TestLabManager: a test scenario runs only when GAME_TESTLAB_SCENARIO names its number.
using System;
using UnityEngine;

namespace Firebase.TestLab
{
    public class TestLabManager
    {
        public int ScenarioNumber;

        public bool IsTestingScenario
        {
            get { return ScenarioNumber != 0; }
        }

        public static TestLabManager Instantiate()
        {
            TestLabManager manager = new TestLabManager();
            int.TryParse(Environment.GetEnvironmentVariable("GAME_TESTLAB_SCENARIO"), out manager.ScenarioNumber);
            return manager;
        }

        public void LogToResults(string s)
        {
            Debug.Log("Test Lab result: " + s);
        }

        /// <summary>The harness ends the app when told the test is complete.</summary>
        public void NotifyHarnessTestIsComplete()
        {
            Application.Quit();
        }
    }
}
