/*
 * Unit tests of the framework helpers. ServiceContainer is tested for registration, resolution,
 * waiting, release and disposal. FrameworkException's default message, command-line parsing, date
 * and URL checks, folder checks and JSON key lookup are also tested. Parallel runs are turned off
 * for the whole assembly. The registration tests replace entries in the shared static
 * ServiceLocator.Container, so running tests at the same time would let them overwrite each
 * other's settings.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Gardavik.EnergyLabelRegistration.Utils.IO;
using Gardavik.Framework.Common;
using Gardavik.Framework.Utils;
using Newtonsoft.Json;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Gardavik.Tests
{
    public class FrameworkTests
    {
        /// <summary>
        /// This class counts Dispose calls, so a test can see whether the container disposed an
        /// instance, and how many times.
        /// </summary>
        private sealed class Disposable : IDisposable
        {
            public int DisposeCount { get; private set; }

            public void Dispose()
            {
                DisposeCount++;
            }
        }

        [Fact]
        public void ServiceContainerResolvesWhatIsRegisteredOnceAndRefusesTheRest()
        {
            using (var container = new ServiceContainer())
            {
                var instance = new Disposable();
                container.Register(instance);
                Assert.Same(instance, container.Resolve<Disposable>());
                // Once a type is registered, a second registration of it throws
                // FrameworkException, whether it is an instance or a factory.
                Assert.Throws<FrameworkException>(() => container.Register(new Disposable()));
                Assert.Throws<FrameworkException>(() => container.Register<Disposable>(() => new Disposable()));
                // A null instance is refused with ArgumentNullException rather than stored.
                Assert.Throws<ArgumentNullException>(() => container.Register<string>((string)null));
                Assert.Throws<FrameworkException>(() => container.Resolve<string>());
                // An unregistered type makes Resolve throw, but TryResolve only returns false and
                // sets the out value to null.
                Assert.False(container.TryResolve(out string missing));
                Assert.Null(missing);

                // A factory runs on every resolve; one that gives null counts as not resolved.
                var made = 0;
                // The factory runs on each resolve, so the counter gives 1 and then 2.
                container.Register(() => ++made);
                Assert.Equal(1, container.Resolve<int>());
                Assert.Equal(2, container.Resolve<int>());
                // A factory that returns null still counts as registered, even though TryResolve
                // reports failure.
                container.Register<Uri>(() => null);
                Assert.False(container.TryResolve(out Uri _));
                Assert.True(container.IsRegistered(typeof(Uri)));
            }
        }

        [Fact]
        public async Task ServiceContainerTryResolveWaitsForARegistrationWithinTheTimeout()
        {
            using (var container = new ServiceContainer())
            {
                // A timeout of -2 is out of range. A timeout of 50 waits that long and then fails
                // with null.
                Assert.Throws<ArgumentOutOfRangeException>(() => container.TryResolve(-2, out string _));
                Assert.False(container.TryResolve(50, out string none));
                Assert.Null(none);
                // A wait that timed out leaves no handler behind.
                Assert.Null(typeof(ServiceContainer).GetField(nameof(ServiceContainer.NewRegistration), BindingFlags.Instance | BindingFlags.NonPublic).GetValue(container));

                // A registration of another type does not end the wait.
                var registration = Task.Run(() =>
                {
                    Thread.Sleep(100);
                    container.Register(42);
                    container.Register("registered later");
                });
                // This wait ends only when the string arrives, about 100 ms later; the int
                // registered just before it does not end the wait.
                Assert.True(container.TryResolve(5000, out string resolved));
                Assert.Equal("registered later", resolved);
                await registration;
                // A timeout of 0 returns at once with a value that is already registered.
                Assert.True(container.TryResolve(0, out int number));
                Assert.Equal(42, number);
            }
        }

        [Fact]
        public void ServiceContainerReleaseDisposesAnInstanceWhenItsLastRegistrationGoes()
        {
            // No using block here, because the test disposes the container itself at the end.
            var container = new ServiceContainer();
            var shared = new Disposable();
            container.Register<IDisposable>(shared);
            container.Register(shared);
            // The same instance is registered under two types. Releasing one type leaves it alive;
            // it is disposed only when its last registration goes.
            container.Release(typeof(IDisposable));
            Assert.Equal(0, shared.DisposeCount);
            container.Release(typeof(Disposable));
            Assert.Equal(1, shared.DisposeCount);

            var released = new Disposable();
            container.Register<IDisposable>(released);
            container.Register(released);
            // Releasing by instance removes every registration of that instance and disposes it
            // once. Releasing an instance that was never registered throws nothing.
            container.Release(released);
            Assert.Equal(1, released.DisposeCount);
            Assert.False(container.IsRegistered(typeof(Disposable)));
            container.Release(new Disposable());

            var kept = new Disposable();
            container.Register(kept);
            container.Register(() => "made");
            // ReleaseAll disposes the instances and also removes factory registrations.
            container.ReleaseAll();
            Assert.Equal(1, kept.DisposeCount);
            Assert.False(container.IsRegistered(typeof(string)));

            var last = new Disposable();
            container.Register(last);
            // Dispose disposes what is still registered. After that, both Resolve and Register
            // throw ObjectDisposedException.
            container.Dispose();
            Assert.Equal(1, last.DisposeCount);
            Assert.Throws<ObjectDisposedException>(() => container.Resolve<Disposable>());
            Assert.Throws<ObjectDisposedException>(() => container.Register(new Disposable()));
        }

        [Fact]
        public void FrameworkExceptionDefaultMessageJoinsTheResourceTexts()
        {
            // The default message is the FrameworkExceptionMessage resource followed, at the end,
            // by AdditionalExceptionAdvice.
            var message = new FrameworkException().Message;
            Assert.StartsWith(Framework.Common.Properties.Resources.FrameworkExceptionMessage, message);
            Assert.EndsWith(Framework.Common.Properties.Resources.AdditionalExceptionAdvice, message);
            Assert.NotEqual(string.Empty, Framework.Common.Properties.Resources.ArgumentOutOfRangeNonNegativeRequired);
        }

        [Fact]
        public void CommandLineReadsOptionsAfterTheProgramName()
        {
            // The first element counts as the program name, so it is never an option. That is why
            // "-program" is not found. Options start with "-" or "/" and are matched with case.
            // Here "-directory" appears twice with a value. The later value, "\"second\"", is the
            // one given, with its quotes removed. An option with no value, such as "-debug", is
            // present but gives null.
            var commandLine = new[] { "-directory", "-directory", "'C:\\first'", "/tailoredAdvice", "-directory", "\"second\"", "-debug" };
            Assert.Equal("second", CommandLine.GetValueByOption(commandLine, "directory"));
            Assert.Equal("second", CommandLine.GetPath(commandLine, "directory"));
            Assert.True(CommandLine.HasOption(commandLine, "tailoredAdvice"));
            Assert.True(CommandLine.HasOption(commandLine, "debug"));
            Assert.Null(CommandLine.GetValueByOption(commandLine, "debug"));
            Assert.Null(CommandLine.GetPath(commandLine, "debug"));
            Assert.False(CommandLine.HasOption(commandLine, "Directory"));
            Assert.False(CommandLine.HasOption(new[] { "-program" }, "program"));
        }

        [Fact]
        public void TimeWebAndFolderCheckTheirInput()
        {
            // The default format is yyyyMMdd. A day that does not exist (2023 has no 29 February),
            // the wrong format and null all give null.
            Assert.Equal(new DateTime(2024, 2, 29), Time.ConvertDate("20240229"));
            Assert.Equal(new DateTime(2024, 2, 1), Time.ConvertDate("01-02-2024", "dd-MM-yyyy"));
            Assert.Null(Time.ConvertDate("20230229"));
            Assert.Null(Time.ConvertDate("2024-02-01"));
            Assert.Null(Time.ConvertDate(null));

            // Only absolute http and https URLs pass. Another scheme fails, and so does a relative
            // path.
            Assert.True(Web.UrlIsValid("https://127.0.0.1:8720/token"));
            Assert.True(Web.UrlIsValid("http://example.org"));
            Assert.False(Web.UrlIsValid("ftp://example.org"));
            Assert.False(Web.UrlIsValid("/token"));

            var folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            // A folder that does not exist is not writable. After it is created it is writable,
            // and the check leaves only "sub" behind.
            Assert.False(Folder.IsDirectoryWritable(folder));
            Directory.CreateDirectory(Path.Combine(folder, "sub"));
            Assert.True(Folder.IsDirectoryWritable(folder));
            Assert.Single(Directory.GetFileSystemEntries(folder));
            // With false, a folder that still holds a subfolder stays. With true, it is removed
            // with its contents.
            Folder.RemoveDirectory(folder, false);
            Assert.True(Folder.DirectoryExists(folder));
            Folder.RemoveDirectory(folder, true);
            Assert.False(Folder.DirectoryExists(folder));
        }

        [Fact]
        public void JSonToolsFindsAKeyAtAnyDepth()
        {
            // The key is found at any depth, inside objects and arrays. With false, the first
            // match "12" is returned. With true, a key that appears twice throws
            // InvalidOperationException. A number comes back as text ("1.5"), a missing key gives
            // null, and a key whose value is an object throws InvalidCastException. Text that is
            // not JSON throws a JsonException.
            const string json = "{\"a\":{\"registratienummer\":\"12\"},\"list\":[{\"registratienummer\":13}],\"when\":1.5}";
            Assert.Equal("12", json.GetJSonValueByKey("registratienummer", false));
            Assert.Equal("1.5", json.GetJSonValueByKey("when", true));
            Assert.Null(json.GetJSonValueByKey("missing", true));
            Assert.Throws<InvalidOperationException>(() => json.GetJSonValueByKey("registratienummer", true));
            Assert.Throws<InvalidCastException>(() => json.GetJSonValueByKey("a", false));
            Assert.ThrowsAny<JsonException>(() => "no json".GetJSonValueByKey("a", false));
        }
    }
}
