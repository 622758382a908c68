// Stand-in for Unity's sign-in and Relay services: join codes are files in the temp folder, seen by every copy.
using System;
using System.IO;
using System.Threading.Tasks;
using Unity.Services.Authentication;
using Unity.Services.Relay.Models;

namespace Unity.Services.Core
{
    public static class UnityServices { public static Task InitializeAsync() => Task.CompletedTask; }
}

namespace Unity.Services.Authentication
{
    public class AuthenticationService
    {
        public static AuthenticationService Instance { get; } = new();
        public bool IsSignedIn { get; private set; }
        /// <summary>
        /// Sign-in always succeeds here with no network call; the real service can fail.
        /// </summary>
        public Task SignInAnonymouslyAsync() => Task.FromResult(IsSignedIn = true);
    }
}

namespace Unity.Services.Relay.Models
{
    public class Allocation { public Guid AllocationId { get; set; } }

    public class JoinAllocation : Allocation { }
}

namespace Unity.Services.Relay
{
    public class RelayServiceException(string message) : Exception(message) { }

    public class RelayService
    {
        public static RelayService Instance =>
            AuthenticationService.Instance.IsSignedIn ? new() : throw new RelayServiceException("Not signed in");

        /// <summary>
        /// maxConnections is ignored, unlike Relay, which limits the allocation to that many peers.
        /// </summary>
        public Task<Allocation> CreateAllocationAsync(int maxConnections) => Task.FromResult(new Allocation { AllocationId = Guid.NewGuid() });

        public Task<string> GetJoinCodeAsync(Guid allocationId)
        {
            string joinCode = Guid.NewGuid().ToString("N")[..6].ToUpperInvariant();
            File.WriteAllText(CodeFile(joinCode), allocationId.ToString());
            return Task.FromResult(joinCode);
        }

        public Task<JoinAllocation> JoinAllocationAsync(string joinCode) => File.Exists(CodeFile(joinCode))
            ? Task.FromResult(new JoinAllocation())
            : throw new RelayServiceException("Unknown join code " + joinCode);

        private static string CodeFile(string joinCode) => Path.Combine(Path.GetTempPath(), "join-code-" + joinCode);
    }
}
