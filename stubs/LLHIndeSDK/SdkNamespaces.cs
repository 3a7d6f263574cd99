// Stand-in for the publisher SDK's other namespaces, which src only imports (using lines) and takes no type from: one empty marker in each innermost one (LLH.Inde.SDK.Android, QUARORIO.Analytics, QUARORIO.Inde.SDK.Utils) so the imports of it and its parents resolve.
namespace LLH.Inde.SDK.Android
{
	static class SdkNamespaceMarker
	{
	}
}

namespace QUARORIO.Analytics
{
	static class SdkNamespaceMarker
	{
	}
}

namespace QUARORIO.Inde.SDK.Utils
{
	static class SdkNamespaceMarker
	{
	}
}
