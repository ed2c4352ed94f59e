// Stand-in for Prime31's P31RestKit: some game files import the namespace but use none of its
// types. A namespace without types is not in the assembly, so this one placeholder keeps it there.
namespace P31RestKit {
	public static class P31RestKitPlaceholder {
	}
}
