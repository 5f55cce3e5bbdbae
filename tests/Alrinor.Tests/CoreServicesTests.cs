using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Alrinor.ObtaVia.Core;
using Alrinor.ObtaVia.Core.Data.Project;
using Alrinor.ObtaVia.Core.Light;
using Xunit;

namespace Alrinor.Tests
{
    /// <summary>Ports on 127.0.0.1 for the tests' listeners.</summary>
    public static class LocalPort
    {
        /// <summary>A port on 127.0.0.1 that nothing listens on.</summary>
        public static int Free()
        {
            // Port 0 makes the system pick an unused port. The listener is stopped at once, so the
            // number is free for a listener the test starts itself, or has no listener at all for
            // tests that need a refused connection.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }

    /// <summary>Executable copies of /bin/sleep under a name the test chooses.</summary>
    public static class SleepProgram
    {
        public static string Create(string name)
        {
            // The folder and the name are joined by plain concatenation, so the result of
            // TempFolder.Create must already end in a separator.
            string exe = TempFolder.Create() + name;
            File.Copy("/bin/sleep", exe);
            // The copy is made executable before any test launches it. If chmod fails, the test
            // stops here rather than at the later launch.
            Assert.True(Processes.LaunchApp("/bin/chmod", "+x " + exe, true, true));
            return exe;
        }
    }

    public class MailTests
    {
        /// <summary>Accepts one SMTP session on 127.0.0.1 and returns what the client sent.</summary>
        private static Task<string> ReceiveOneMail(TcpListener listener)
        {
            // Runs on a pool thread, so the test thread can call Mail.MailTo, which blocks in the
            // SMTP dialogue, while this side answers.
            return Task.Run(() =>
            {
                using (TcpClient client = listener.AcceptTcpClient())
                using (NetworkStream stream = client.GetStream())
                using (var reader = new StreamReader(stream, Encoding.ASCII))
                using (var writer = new StreamWriter(stream, Encoding.ASCII) { AutoFlush = true, NewLine = "\r\n" })
                {
                    var received = new StringBuilder();
                    // SMTP clients wait for the 220 greeting before sending anything, so it goes
                    // out before the first read.
                    writer.WriteLine("220 test");
                    bool inData = false;
                    string line;
                    // Every line the client sends, headers and body included, lands in received. A
                    // client that closes without QUIT ends the loop when ReadLine returns null.
                    while ((line = reader.ReadLine()) != null)
                    {
                        received.AppendLine(line);
                        if (inData)
                        {
                            // Inside DATA only the lone dot ends the body and gets a reply; the
                            // other body lines get none, as SMTP sends no per-line answer there.
                            if (line == ".") { inData = false; writer.WriteLine("250 queued"); }
                        }
                        else if (line.StartsWith("DATA")) { inData = true; writer.WriteLine("354 go on"); }
                        else if (line.StartsWith("QUIT")) { writer.WriteLine("221 bye"); break; }
                        else writer.WriteLine("250 ok");
                    }
                    return received.ToString();
                }
            });
        }

        [Fact]
        public void MailToDeliversMessageWithAttachment()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                // The session is started before MailTo, so the accept is already pending when the
                // client connects.
                Task<string> session = ReceiveOneMail(listener);
                string attachment = TempFolder.Create() + "report.txt";
                File.WriteAllText(attachment, "report content");
                var settings = new GmMailSetting
                {
                    SmtpServer = "127.0.0.1",
                    SmtpPort = ((IPEndPoint)listener.LocalEndpoint).Port,
                    AddressOfSender = "monitor@example.com",
                    DisplayName = "Monitor"
                };

                // An empty recipient string must fail without using up the server's single
                // session, since the assertions below expect that session to carry the second
                // mail.
                Assert.False(Mail.MailTo("", "Alarm", "", null, settings));
                // The trailing semicolon adds no extra recipient, and the missing second
                // attachment does not make the send fail; only report.txt has to reach the server.
                Assert.True(Mail.MailTo("alice@example.com;", "Alarm", "<b>limit</b>", new List<string> { attachment, "missing.txt" }, settings));
                // Bounds the wait at ten seconds, so a hung dialogue fails the test instead of
                // blocking it.
                Assert.True(session.Wait(10000));
                string received = session.Result;
                Assert.Contains("RCPT TO:<alice@example.com>", received);
                Assert.Contains("Subject: Alarm", received);
                Assert.Contains("report.txt", received);
                // Rewriting the attachment would fail if MailTo still held the file open, so this
                // checks that the handle was released after sending.
                File.WriteAllText(attachment, "the attachment is released");
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public void AddressCheckAndUnreachableServer()
        {
            Assert.True(Mail.IsValidAddress("a@example.com"));
            Assert.False(Mail.IsValidAddress("no address"));
            Assert.False(Mail.IsValidAddress(""));

            // No listener is on this port, so the test mail meets a refused connection and
            // SendTestMail has to report false rather than throw.
            int port = LocalPort.Free();
            Assert.False(Mail.SendTestMail("a@example.com", "b@example.com", "127.0.0.1", port, "", "", false));
        }
    }

    public class RestClientTests
    {
        [Fact]
        public void GetRequestReturnsBodyAndDecodesJson()
        {
            int port = LocalPort.Free();
            using (var http = new HttpListener())
            {
                http.Prefixes.Add("http://127.0.0.1:" + port + "/");
                http.Start();
                // Serves exactly three requests, one for each SendGetRequest call below; if the
                // client sends fewer, server.Wait fails after ten seconds.
                Task server = Task.Run(() =>
                {
                    for (int i = 0; i < 3; i++)
                    {
                        HttpListenerContext context = http.GetContext();
                        // /state answers 200 with a JSON body; any other path answers 404 with
                        // plain text.
                        bool found = context.Request.Url.AbsolutePath == "/state";
                        context.Response.StatusCode = found ? 200 : 404;
                        context.Response.ContentType = "application/json; charset=utf-8";
                        byte[] body = Encoding.UTF8.GetBytes(found ? "{\"State\":1}" : "missing");
                        context.Response.OutputStream.Write(body, 0, body.Length);
                        context.Response.Close();
                    }
                });

                string url = "http://127.0.0.1:" + port + "/";
                string text;
                // The string overload hands back the raw body unchanged.
                Assert.True(RestClient.SendGetRequest(url + "state", "application/json", out text));
                Assert.Equal("{\"State\":1}", text);
                GmMeasState state;
                // The generic overload decodes the same body into GmMeasState, and the numeric
                // State 1 arrives as projectStarted.
                Assert.True(RestClient.SendGetRequest(url + "state", "application/json", out state));
                Assert.Equal(GmMeasState.StateType.projectStarted, state.State);
                // A 404 makes the call return false and sets the out text to null, not to the
                // error body.
                Assert.False(RestClient.SendGetRequest(url + "other", "application/json", out text));
                Assert.Null(text);
                Assert.True(server.Wait(10000));
            }
        }
    }

    public class InfrastructureTests
    {
        /// <summary>
        /// Two settable properties and one computed getter let the reflection tests show whether
        /// read-only properties take part.
        /// </summary>
        private class Sample
        {
            public int A { get; set; }
            public string B { get; set; }
            public int ReadOnly => A * 2;
        }

        [Fact]
        public void TcpCheckConnection()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            Assert.True(TcpHelper.CheckConnection("127.0.0.1", port, 2000));
            listener.Stop();
            // Once the listener is stopped, the refused connection comes out of CheckConnection as
            // a SocketException instead of a false result.
            Assert.ThrowsAny<SocketException>(() => TcpHelper.CheckConnection("127.0.0.1", port, 2000));
        }

        [Fact]
        public void ReflectionHelpersCompareCopyAndPrint()
        {
            var a = new Sample { A = 1, B = "x" };
            var b = new Sample();
            Assert.False(Reflection.ReflectiveEquals(a, b, typeof(Sample)));
            // ReflectiveAssign copies the property values of a onto b and reports success; after
            // that the two compare equal and hash alike.
            Assert.True(Reflection.ReflectiveAssign(b, a, typeof(Sample)));
            Assert.True(Reflection.ReflectiveEquals(a, b, typeof(Sample)));
            Assert.Equal(Reflection.ReflectiveGetHashCode(a, typeof(Sample)), Reflection.ReflectiveGetHashCode(b, typeof(Sample)));
            // Properties are printed as Name=value joined by commas, and the computed ReadOnly is
            // included.
            Assert.Equal("A=1,B=x,ReadOnly=2", Reflection.ReflectiveToString(a, typeof(Sample)));
            // A null B is left out of the text entirely.
            Assert.Equal("A=1,ReadOnly=2", Reflection.ReflectiveToString(new Sample { A = 1 }, typeof(Sample)));
            Assert.Equal(0, Reflection.ReflectiveCompareTo(a, b, typeof(Sample)));
            b.B = null;
            // With b.B now null, a's non-null B ranks higher and the result is 1.
            Assert.Equal(1, Reflection.ReflectiveCompareTo(a, b, typeof(Sample)));
            // A decides before B: A=0 against A=1 gives a negative result even though z sorts
            // after x, so properties are compared in order and the first difference wins.
            Assert.True(Reflection.ReflectiveCompareTo(new Sample { A = 0, B = "z" }, a, typeof(Sample)) < 0);
            // Two nulls count as equal, and assigning onto a null target reports false.
            Assert.True(Reflection.ReflectiveEquals(null, null, typeof(Sample)));
            Assert.False(Reflection.ReflectiveAssign(null, a, typeof(Sample)));
            Assert.Throws<NullReferenceException>(() => Reflection.ReflectiveCompareTo(a, null, typeof(Sample)));
        }

        [Fact]
        public void SysTimeRunsVirtualClock()
        {
            var start = new DateTime(2020, 1, 1, 12, 0, 0, DateTimeKind.Utc);
            // The virtual clock starts at start and keeps running, so UtcNow read a moment later
            // is slightly past it; the five-second bound only absorbs test slowness.
            SysTime.SetNowUtc(start);
            try
            {
                TimeSpan offset = SysTime.UtcNow - start;
                Assert.True(offset >= TimeSpan.Zero && offset < TimeSpan.FromSeconds(5));
                // Now is the local view of the same virtual time.
                Assert.Equal(SysTime.UtcNow.ToLocalTime().Date, SysTime.Now.Date);
            }
            finally
            {
                // SysTime is static, so clearing it in finally restores the real clock for other
                // tests even when an assertion fails.
                SysTime.Clear();
            }
            // After Clear, UtcNow follows the system clock again.
            Assert.True((DateTime.UtcNow - SysTime.UtcNow).Duration() < TimeSpan.FromSeconds(5));
            // At 12:00:07.300 with a 5000 ms period, the next multiple of five seconds is
            // 12:00:10.000, so the due time is 2700 ms.
            Assert.Equal(2700, TimedSysComponent.GetDueTimeInMSec(new DateTime(2020, 1, 1, 12, 0, 7, 300), 5000));
        }

        [Fact]
        public void DelegateExecutorRunsQueuedAndParallelWork()
        {
            // Judging by the assertions below, at most two delegates can wait in the queue.
            var executor = new DelegateExecutor("worker", 2, 2000);
            var done = new List<int>();
            var block = new ManualResetEvent(false);
            executor.Start();
            // This delegate holds the queue's worker until block is set. The 200 ms sleep lets the
            // worker take it off the queue, which leaves both queue places free.
            Assert.True(executor.AddQueuedDelegate((o, s) => block.WaitOne(), null));
            Thread.Sleep(200);
            Assert.True(executor.AddQueuedDelegate((o, s) => { lock (done) done.Add((int)o); }, 1));
            Assert.True(executor.AddQueuedDelegate((o, s) => { lock (done) done.Add((int)o); }, 2));
            // With the worker blocked and two delegates waiting, a third is refused.
            Assert.False(executor.AddQueuedDelegate((o, s) => { }, 3));
            block.Set();

            var parallel = new ManualResetEvent(false);
            IStopableObject passed = null;
            // Parallel delegates run apart from the blocked queue, and their second argument is
            // the executor itself.
            Assert.True(executor.AddParallelDelegate((o, s) => { passed = s; parallel.Set(); }, null, null));
            Assert.True(parallel.WaitOne(5000));
            Assert.Same(executor, passed);
            // Polls for about one second until both queued delegates have run; they must have run
            // in order 1 then 2.
            for (int i = 0; i < 50 && done.Count < 2; i++) Thread.Sleep(20);
            Assert.Equal(new[] { 1, 2 }, done);

            executor.Stop(ISysComponentStopType.stSysShutdown);
            Assert.True(executor.WaitForStop());
            Assert.True(executor.IsStopped);
            Assert.False(executor.IsAlive);
            // After Stop, AddQueuedDelegate still reports true, but right afterwards done still
            // holds only its two entries.
            Assert.True(executor.AddQueuedDelegate((o, s) => done.Add(9), null));
            Assert.Equal(2, done.Count);
        }

        /// <summary>
        /// Records each lifecycle call by name. WaitForStop answers false, so the tests can see
        /// what SysComponents does with a component that does not stop.
        /// </summary>
        private class Recorder : ISysComponent
        {
            public readonly List<string> Calls = new List<string>();
            public void Init() { Calls.Add("Init"); }
            public void Start() { Calls.Add("Start"); }
            public void Stop(ISysComponentStopType eStopType) { Calls.Add("Stop"); }
            public bool WaitForStop() { Calls.Add("Wait"); return false; }
            public void Kill() { Calls.Add("Kill"); }
            public void Deinit() { Calls.Add("Deinit"); }
        }

        [Fact]
        public void SysComponentsLifecycle()
        {
            var components = new SysComponents();
            var first = new Recorder();
            // Added before Init, so the collection's Init and Start both reach it.
            components.Add(first, true);
            components.Init();
            components.Start();
            var late = new Recorder();
            // Adding to a started collection brings the component through Init and Start at once.
            // The repeated add changes nothing, as the call list holds one of each.
            components.Add(late, true);
            components.Add(late, true);
            Assert.Equal(new[] { "Init", "Start" }, late.Calls);

            components.Stop(ISysComponentStopType.stProjectStop);
            // Recorder answers false to WaitForStop, and Kill follows in its call list, yet the
            // collection's own WaitForStop still reports true.
            Assert.True(components.WaitForStop());
            components.Deinit();
            Assert.Equal(new[] { "Init", "Start", "Stop", "Wait", "Kill", "Deinit" }, first.Calls);

            components.Init();
            components.Start();
            var removed = new Recorder();
            // Adding with false leaves the component untouched: its call list starts at Stop.
            components.Add(removed, false);
            // Removing with true runs Stop, Wait, Kill and Deinit on the removed component.
            components.Remove(removed, true);
            Assert.Equal(new[] { "Stop", "Wait", "Kill", "Deinit" }, removed.Calls);
        }

        [Fact]
        public void TimedSysComponentTicksUntilStopped()
        {
            int ticks = 0;
            // Ticks arrive on timer threads, so the counter is raised with Interlocked.
            using (var timed = new TimedSysComponent(s => Interlocked.Increment(ref ticks), null, 0, 20))
            {
                timed.Start();
                // Polls for up to about two seconds until three ticks have arrived.
                for (int i = 0; i < 100 && ticks < 3; i++) Thread.Sleep(20);
                Assert.True(ticks >= 3);
                timed.Stop(ISysComponentStopType.stSysShutdown);
                Assert.True(timed.WaitForStop());
                Assert.True(timed.IsStopped);
                Thread.Sleep(50); // Mono signals the stop event at once; a tick already dispatched may still run
                // After the grace sleep, ticks must stay unchanged for 100 ms, which shows that
                // the timer no longer fires.
                int stoppedAt = ticks;
                Thread.Sleep(100);
                Assert.Equal(stoppedAt, ticks);
            }
        }

        /// <summary>
        /// Captures what Publish forwards, so the test can check that the arguments pass through
        /// unchanged.
        /// </summary>
        private class PublishRecorder : IPublish
        {
            public string Project;
            public GmMessage Message;
            public object Transfer;
            public void PubMessage(string strProjectName, GmMessage gmMessage) { Project = strProjectName; Message = gmMessage; }
            public bool SendToDdClient(object gmDdTransfer) { Transfer = gmDdTransfer; return true; }
        }

        [Fact]
        public void PublishForwardsToInterface()
        {
            var recorder = new PublishRecorder();
            // Publish keeps the recorder given here. Message and SendToDdClient pass their
            // arguments on to it, the message as the same instance.
            Publish.Init(recorder);
            var message = new GmMessage();
            Publish.Message("P", message);
            Publish.SendToDdClient("data");
            Assert.Equal("P", recorder.Project);
            Assert.Same(message, recorder.Message);
            Assert.Equal("data", recorder.Transfer);
        }
    }

    public class ServiceAndProcessTests
    {
        [Fact]
        public void ServiceWithoutServiceManagerAnswersFalse()
        {
            // Where no service manager is present, every query answers false or null, and Start
            // and Stop give up with the short timeout given.
            Assert.False(Service.Exist("NoSuchService"));
            Assert.Null(Service.GetService("NoSuchService"));
            Assert.False(Service.IsRunning("NoSuchService"));
            Assert.False(Service.Start("NoSuchService", 100));
            Assert.False(Service.Stop("NoSuchService", 100));
        }

        [Fact]
        public void StartedProcessIsFoundAndKilled()
        {
            string exe = SleepProgram.Create("alrsleeper");
            // An empty program path is reported as a failed launch.
            Assert.False(Processes.LaunchApp("", "", false, false));
            // Launched without waiting; the 300 ms sleep gives the process time to appear in the
            // process list.
            Assert.True(Processes.LaunchApp(exe, "30", false, false));
            Thread.Sleep(300);

            // With true the full name matches. With false, ALRSLEEP still finds the process
            // although it differs in case and covers only the start of the name.
            Assert.True(Processes.IsProcessRunning("alrsleeper", true));
            Assert.True(Processes.IsProcessRunning("ALRSLEEP", false));
            // Exactly one process carries this name, the one launched above.
            Assert.Single(Processes.GetProcessesByName("alrsleeper", true));
            // KillProcess returns before the process is gone, so the sleep gives it time to exit
            // before the check.
            Processes.KillProcess("alrsleeper", 100);
            Thread.Sleep(300);
            Assert.False(Processes.IsProcessRunning("alrsleeper", true));

            // a hidden program that is not waited for may print more than a pipe holds
            string done = TempFolder.Create() + "done";
            // The shell writes a megabyte to its output and only then creates done. The file
            // appearing shows that the launcher reads that output, so the child does not stall
            // with its output unread.
            Assert.True(Processes.LaunchApp("/bin/sh", "-c \"head -c 1000000 /dev/zero; touch " + done + "\"", false, true));
            // Polls for up to five seconds for the marker file.
            for (int i = 0; i < 100 && !File.Exists(done); i++) Thread.Sleep(50);
            Assert.True(File.Exists(done));
        }
    }
}
