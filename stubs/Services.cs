// Stand-in for Unity's sign-in and Relay services: sign-in succeeds, and a join code is kept as a file in the temp
// folder, so that another copy of the game on this machine can join with it.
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
    public class RelayServiceException : Exception { public RelayServiceException(string message) : base(message) { } }

    public class RelayService
    {
        public static RelayService Instance { get; } = new();

        public Task<Allocation> CreateAllocationAsync(int maxConnections) => SignedIn(new Allocation { AllocationId = Guid.NewGuid() });

        public Task<string> GetJoinCodeAsync(Guid allocationId)
        {
            Task<string> joinCode = SignedIn(Guid.NewGuid().ToString("N")[..6].ToUpperInvariant());
            File.WriteAllText(CodeFile(joinCode.Result), allocationId.ToString());
            return joinCode;
        }

        public Task<JoinAllocation> JoinAllocationAsync(string joinCode) => File.Exists(CodeFile(joinCode))
            ? SignedIn(new JoinAllocation())
            : throw new RelayServiceException("No allocation has the join code " + joinCode);

        private static string CodeFile(string joinCode) => Path.Combine(Path.GetTempPath(), "relay-join-code-" + joinCode);

        private static Task<T> SignedIn<T>(T result) =>
            AuthenticationService.Instance.IsSignedIn ? Task.FromResult(result) : throw new RelayServiceException("Not signed in");
    }
}
