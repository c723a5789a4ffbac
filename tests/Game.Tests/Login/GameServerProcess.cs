/*
 * Starts the scripted game server as a child dotnet process for one test and stops it on Dispose.
 * Build compiles the server project once per test run into a temporary artifacts folder and caches
 * the dll path under a lock. The constructor runs that dll with port 0 and a script beside this
 * source file, reads stdout until the listening line to learn the port, and then hands the rest of
 * stdout to a background thread.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using Xunit;

namespace Game.Tests.Login
{
    /// <summary>
    /// The game server stand-in (stubs/GameServer) run as a process on 127.0.0.1 with a free port
    /// and a script of tests/Game.Tests/Login. It is built once per test run, apart for each checkout.
    /// </summary>
    internal sealed class GameServerProcess : IDisposable
    {
        /// <summary>
        /// dll is shared by all instances. buildLock makes concurrent constructors wait for a
        /// single build instead of each starting their own.
        /// </summary>
        private static readonly object buildLock = new object();
        private static string dll;

        private Process process;

        public int Port { get; private set; }

        public GameServerProcess(string scriptName)
        {
            string script = Path.Combine(TestDir(), scriptName);
            // Port 0 lets the server take any free port, and the actual port is then learned from
            // its output.
            process = Process.Start(new ProcessStartInfo("dotnet")
            {
                ArgumentList = { Build(), "--port", "0", "--script", script },
                RedirectStandardOutput = true,
                UseShellExecute = false,
            });
            // "listening on 127.0.0.1:PORT" once it accepts connections.
            string line;
            while ((line = process.StandardOutput.ReadLine()) != null)
            {
                if (line.StartsWith("listening on "))
                {
                    Port = int.Parse(line.Substring(line.LastIndexOf(':') + 1));
                    break;
                }
            }
            // Port stays 0 when stdout ends before a listening line, for example when the process
            // exits. The process is disposed before failing so that it does not outlive the test.
            if (Port == 0)
            {
                Dispose();
                Assert.Fail("the server stand-in did not start");
            }
            // Keep reading its log, so it never blocks on a full pipe.
            StreamReader output = process.StandardOutput;
            new Thread(() => { while (output.ReadLine() != null) { } }) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            // The process is killed only if it is still running. WaitForExit then collects it in
            // either case before it is disposed.
            if (!process.HasExited)
            {
                process.Kill();
            }
            process.WaitForExit();
            process.Dispose();
        }

        private static string TestDir([CallerFilePath] string path = "")
        {
            // CallerFilePath supplies this source file's path at compile time, so scripts and the
            // project root are found from the source tree rather than from the test output folder.
            return Path.GetDirectoryName(path);
        }

        private static string Build()
        {
            lock (buildLock)
            {
                if (dll == null)
                {
                    string root = Path.GetFullPath(Path.Combine(TestDir(), "..", "..", ".."));
                    // The folder name joins the user name and the checkout root, with separators
                    // turned into dashes, so different users or checkouts do not share build
                    // output. For example, user u and root /src/game give
                    // game-tests-server-u-src-game.
                    string artifacts = Path.Combine(Path.GetTempPath(), "game-tests-server-" + Environment.UserName + root.Replace(Path.DirectorySeparatorChar, '-'));
                    Process build = Process.Start(new ProcessStartInfo("dotnet")
                    {
                        ArgumentList = { "build", Path.Combine(root, "stubs", "GameServer", "GameServer.csproj"), "--artifacts-path", artifacts, "-v", "q", "-nologo" },
                        RedirectStandardOutput = true,
                        UseShellExecute = false,
                    });
                    // Output is read to the end before WaitForExit, so a full pipe cannot stall
                    // the build, and the log goes into the failure message.
                    string log = build.StandardOutput.ReadToEnd();
                    build.WaitForExit();
                    Assert.True(build.ExitCode == 0, "building the server stand-in failed: " + log);
                    // dll is set only after a successful build, because Assert.True throws before
                    // this line otherwise. After a failed build the next caller tries again.
                    dll = Path.Combine(artifacts, "bin", "GameServer", "debug", "GameServer.dll");
                }
                return dll;
            }
        }
    }
}
