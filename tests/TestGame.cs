namespace Prilaza.Tests
{
    using System.Collections;
    using System.Reflection;
    using Evmefen.Framework.Application;
    using Evmefen.Shared.InversionOfControl;
    using UnityEngine;

    /// <summary>
    /// A new game in this test process, as a new start of the program would have it: the engine, IoC and the list of
    /// running workflows empty (a reboot waits until no workflow but the bootstrap's runs; an earlier test's are gone), and
    /// no touch recognizer of an earlier game (a touch would reach it first).
    /// </summary>
    public static class TestGame
    {
        public static void Reset()
        {
            EngineLoop.Reset();
            IoC.Clear();
            ((IList)typeof(BaseWorkflow).GetField("AllRunningWorkflows", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
            ((IList)typeof(TouchKit).GetField("recognizers", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
        }
    }
}
