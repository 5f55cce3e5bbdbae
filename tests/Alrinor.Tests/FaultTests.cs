/*
 * These tests check equality, hashing, copying and assignment of project data objects, event
 * triggering, a timed component's restart and command-line tokenizing. Two of the tests start this
 * test assembly again under mono, so Program.Main runs in a separate process. RunProgram passes
 * the arguments on and returns whatever the child writes to standard output. Program picks its
 * path from the first argument: either the failing delegate executor, or core startup using that
 * argument as the root folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using Alrinor.ObtaVia.Core;
using Alrinor.ObtaVia.Core.Data.Project;
using Alrinor.ObtaVia.Core.Light;
using Xunit;

namespace Alrinor.Tests
{
    /// <summary>
    /// Started by the fault tests as a process of its own, outside the test host's handling of
    /// unhandled exceptions: with /failing-delegate it runs a delegate executor whose queued delegate
    /// throws and prints whether the executor stopped; otherwise it starts the core with this
    /// process's command line and prints the culture it set.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            // Main reads args[0] without checking, so it needs at least one argument; with none it
            // throws IndexOutOfRangeException.
            if (args[0] == "/failing-delegate")
            {
                var failing = new DelegateExecutor("failing", 1, 2000);
                failing.Start();
                failing.AddQueuedDelegate((o, s) => { throw new InvalidOperationException("queued work failed"); }, null);
                // It prints "stopped" only when WaitForStop returns true and IsAlive is false
                // afterwards.
                Console.Write(failing.WaitForStop() && !failing.IsAlive ? "stopped" : "running");
                return;
            }
            GlobalFilesAndPaths.SetRootPathForTest(args[0]);
            // The culture switch is not passed to Init; Init must read it from the process command
            // line itself and make it the current culture, which is printed next.
            InitCore.Init(null, "CultureTest");
            Console.Write(CultureInfo.CurrentCulture.Name);
        }
    }

    public class FaultTests
    {
        [Fact]
        public void SensorWithoutCommParamDiffersFromOneWithNoCommParam()
        {
            // One sensor leaves CommParam unset and the other sets a NoCommParam. Both comparison
            // orders are checked, so Equals must tell them apart either way round.
            var without = new GmGenericSensor { Name = "S" };
            var with = new GmGenericSensor { Name = "S", CommParam = new NoCommParam() };
            Assert.False(without.Equals(with));
            Assert.False(with.Equals(without));
        }

        [Fact]
        public void EventsDifferingInTpsSensorAreNotEqual()
        {
            // GmEvent equality must include TpsSensorId.
            Assert.NotEqual(new GmEvent { TpsSensorId = 1 }, new GmEvent { TpsSensorId = 2 });
        }

        /// <summary>
        /// Both checks are needed because equal objects with different hashes would be missed by
        /// HashSet and Dictionary lookups.
        /// </summary>
        private static void AssertEqualAndHashAlike(object left, object right)
        {
            Assert.True(left.Equals(right));
            Assert.Equal(left.GetHashCode(), right.GetHashCode());
        }

        [Fact]
        public void EqualObjectsHashAlike()
        {
            var point = new GmPoint { ID = 1, Name = "P" };
            point.StateOfObject = GmState.Unchanged;
            var points = new HashSet<GmPoint> { point };
            // LimitClass changes after the point is already in the set. Contains still finds it,
            // so neither Equals nor GetHashCode may depend on LimitClass.
            point.LimitClass = new GmLimitClass();
            Assert.Contains(point, points);

            // These pairs differ only in ID and Name yet must compare and hash alike, so these
            // types leave both fields out of equality.
            AssertEqualAndHashAlike(new GmLimitCheck { ID = 1, Name = "a" }, new GmLimitCheck { ID = 2, Name = "b" });
            AssertEqualAndHashAlike(new GmNullMeasurement { ID = 1, Name = "a" }, new GmNullMeasurement { ID = 2, Name = "b" });
            AssertEqualAndHashAlike(new GmProfile { ID = 1, Name = "a" }, new GmProfile { ID = 2, Name = "b" });
            var epoch = new DateTime(2021, 3, 1, 9, 0, 0, DateTimeKind.Local);
            // Epochs 3 ms apart must still compare equal and hash alike.
            AssertEqualAndHashAlike(new GmObservation { ID = 1, Epoch = epoch }, new GmObservation { ID = 2, Epoch = epoch.AddMilliseconds(3) });
        }

        [Fact]
        public void TpsSensorCopyHasItsOwnSetups()
        {
            var sensor = new GmTpsSensor { Name = "T", Setups = new List<GmTpsSetup> { new GmTpsSetup { ID = 1 } } };
            var copy = new GmTpsSensor(sensor);
            Assert.True(copy.Equals(sensor));
            // The original must keep one setup, so the copy constructor has to build its own
            // Setups list rather than share the source's list.
            copy.Setups.Add(new GmTpsSetup { ID = 2 });
            Assert.Single(sensor.Setups);
        }

        [Fact]
        public void AssignCopiesFromAValueEqualSource()
        {
            // Even though such objects already count as equal, copy constructors and Assign must
            // still copy ID and Name across.
            var nullMeasurement = new GmNullMeasurement(new GmNullMeasurement { ID = 2, Name = "b" });
            Assert.Equal(new object[] { 2, "b" }, new object[] { nullMeasurement.ID, nullMeasurement.Name });
            var limitCheck = new GmLimitCheck(new GmLimitCheck { ID = 4, Name = "lc" });
            Assert.Equal(new object[] { 4, "lc" }, new object[] { limitCheck.ID, limitCheck.Name });
            var profile = new GmProfile { ID = 1, Name = "a" };
            Assert.True(profile.Assign(new GmProfile { ID = 2, Name = "b" }));
            Assert.Equal(new object[] { 2, "b" }, new object[] { profile.ID, profile.Name });
        }

        [Fact]
        public void MessageCopyKeepsMessageTypeAndLimitCheck()
        {
            var message = new GmMessage(GmMessage.enumMessage.typeMessagePowerFailure, "text")
            {
                MessageType = new GmMessageType { ID = 2, Text = "Power" },
                LimitChecksId = 8
            };
            var copy = new GmMessage(message);
            Assert.True(copy.Equals(message));
            Assert.Equal(8, copy.LimitChecksId);
            // The copy's text must include the message type's Text after "M:".
            Assert.Contains("M:Power ", copy.GetMessageText("P"));
        }

        [Fact]
        public void GuiDataSlotsComeFromTheItemsThatCarryThem()
        {
            GmSimpleData data = GmActorGroupHelper.GetGuiData(GmRuleTests.SensorAndActionGroup());
            // Slots 1 and 2 are expected to read 0, and slots 3 and 4 read 5 and 9.
            Assert.Equal(new[] { 0, 0, 5, 9 }, new[] { data.GetInt(1), data.GetInt(2), data.GetInt(3), data.GetInt(4) });
        }

        [Fact]
        public void ContinuousEventWithoutIntervalTriggers()
        {
            var now = new DateTime(2021, 3, 1, 9, 0, 0, DateTimeKind.Local);
            // No interval is set: the event counts as active and next triggers one second after
            // the given time.
            var gmEvent = new GmEvent { Continuous = true };
            Assert.True(gmEvent.IsActive);
            Assert.Equal(now.AddSeconds(1), gmEvent.CalculateNextTrigger(now));
        }

        [Fact]
        public void ChangedTimerKeepsItsIntervalAfterRestart()
        {
            int ticks = 0;
            // The callback runs on the timer's thread, so the counter is updated with Interlocked.
            using (var timed = new TimedSysComponent(s => Interlocked.Increment(ref ticks), null, 0, 60000))
            {
                timed.Start();
                timed.ChangeTimer(60000, 20);
                timed.Stop(ISysComponentStopType.stProjectStop);
                timed.WaitForStop();
                // Resetting the counter ensures that only ticks after the restart are counted.
                Interlocked.Exchange(ref ticks, 0);
                timed.Start();
                Assert.False(timed.IsStopped);
                Thread.Sleep(500);
                timed.Stop(ISysComponentStopType.stProjectStop);
                timed.WaitForStop();
            }
            // At least 3 ticks in about 500 ms after restarting shows that the ChangeTimer
            // settings survived Stop and Start.
            Assert.True(ticks >= 3, "ticks: " + ticks);
        }

        [Fact]
        public void ParseArgumentsSplitsEveryToken()
        {
            // Tokens split on spaces; quotes group text and are dropped, while an empty "" pair,
            // doubled spaces and a leading space produce no token.
            Assert.Equal(new[] { "/Project:A", "/ci:de" }, CommandLineArgsBasic.ParseArguments("/Project:A /ci:de", false));
            Assert.Equal(new[] { "a b", "cd" }, CommandLineArgsBasic.ParseArguments("\"a b\" cd", false));
            Assert.Equal(new[] { "copy", "a", "bb", "c d", "e" }, CommandLineArgsBasic.ParseArguments("copy a bb \"c d\" e", false));
            Assert.Equal(new[] { "x", "y" }, CommandLineArgsBasic.ParseArguments("x  \"\" y", false));
            Assert.Equal(new[] { "/Project:A", "/ci:de" }, CommandLineArgsBasic.ParseArguments(" /Project:A /ci:de", false));
        }

        /// <summary>Runs <see cref="Program"/> under Mono with the given arguments and returns what it printed.</summary>
        private static string RunProgram(string arguments)
        {
            // The assembly path is quoted so a path with spaces stays one argument.
            var start = new ProcessStartInfo("mono", string.Format("\"{0}\" {1}", typeof(Program).Assembly.Location, arguments))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            using (Process process = Process.Start(start))
            {
                // Output is read to the end before WaitForExit, so a full output pipe cannot leave
                // both processes waiting on each other.
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }

        [Fact]
        public void CultureArgumentIgnoresCase()
        {
            // The upper-case /CI switch must be honoured just like /ci.
            Assert.Equal("de-DE", RunProgram(string.Format("\"{0}\" /CI:de-DE", TempFolder.Create())));
        }

        [Fact]
        public void FailingQueuedDelegateEndsOnlyTheWorkerThread()
        {
            // The queued delegate throws in the child process; "stopped" shows the executor ended
            // while the process survived long enough to print.
            Assert.Equal("stopped", RunProgram("/failing-delegate"));
        }
    }
}
