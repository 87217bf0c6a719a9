using System;
using System.Diagnostics;
using System.IO;

// The app keeps static state (the service container, the session), and a host run wants the
// machine's cores for its own start: test classes run one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace AlmeTix.Tests
{
    /// <summary>
    /// One run of the app through the built host (stubs/AndroidHost) as its own process, as a user
    /// would drive it: the commands are piped in, one a line, and what the host printed comes back.
    /// Each run gets a fresh data directory unless one is given (a second start over the first's
    /// settings passes the first run's <see cref="Data"/>).
    /// </summary>
    public sealed class HostRun
    {
        public string Output { get; private set; }
        public string Errors { get; private set; }
        public int ExitCode { get; private set; }
        public string Data { get; private set; }

        // tests/AlmeTix.Tests/bin/<configuration>/<framework>/ -> stubs/AndroidHost/bin/<configuration>/<framework>/AndroidHost.dll
        static string HostDll
        {
            get
            {
                var framework = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
                var configuration = framework.Parent;
                var root = configuration.Parent.Parent.Parent.Parent.FullName;
                return Path.Combine(root, "stubs", "AndroidHost", "bin", configuration.Name, framework.Name, "AndroidHost.dll");
            }
        }

        public static HostRun Run(string commands, string data = null, string[] args = null, int timeoutSeconds = 180)
        {
            data ??= Directory.CreateTempSubdirectory("almetix-host-").FullName;
            var start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
            foreach (var a in new[] { "exec", HostDll, "--data", data }) start.ArgumentList.Add(a);
            foreach (var a in args ?? Array.Empty<string>()) start.ArgumentList.Add(a);
            using var process = Process.Start(start);
            var output = process.StandardOutput.ReadToEndAsync();
            var errors = process.StandardError.ReadToEndAsync();
            process.StandardInput.Write(commands.EndsWith("\n") ? commands : commands + "\n");
            process.StandardInput.Close();
            if (!process.WaitForExit(timeoutSeconds * 1000))
            {
                process.Kill(true);
                throw new TimeoutException($"The host did not finish within {timeoutSeconds}s.\n{output.Result}\n{errors.Result}");
            }
            return new HostRun { Output = output.Result, Errors = errors.Result, ExitCode = process.ExitCode, Data = data };
        }

        /// <summary>
        /// What the host printed from the first echo of the command at or after <paramref name="from"/>
        /// (the command and the screen it left) up to the next command's echo.
        /// </summary>
        public string After(string command, int from = 0)
        {
            var start = Output.IndexOf("> " + command + "\n", Math.Max(0, from), StringComparison.Ordinal);
            Xunit.Assert.True(start >= 0, command + " not run\n" + Output + Errors);
            var end = Output.IndexOf("\n> ", start + 1, StringComparison.Ordinal);
            return Output.Substring(start, (end < 0 ? Output.Length : end) - start);
        }
    }
}
