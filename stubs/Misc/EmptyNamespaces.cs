// Stand-in for namespaces the scripts import but whose types nothing uses. A namespace reaches another assembly only through a type,
// so each holds one internal marker class.

namespace UnionAssets.FLE
{
	internal static class NamespaceMarker
	{
	}
}

namespace Stores
{
	internal static class NamespaceMarker
	{
	}
}

namespace G2WJSONHelpers
{
	internal static class NamespaceMarker
	{
	}
}

namespace GAEnums
{
	internal static class NamespaceMarker
	{
	}
}

namespace SimpleSchemaJSON
{
	internal static class NamespaceMarker
	{
	}
}

namespace GAStructsAndEnums
{
	internal static class NamespaceMarker
	{
	}
}

namespace PelderixScripts
{
	internal static class NamespaceMarker
	{
	}
}

namespace PromotionMaster
{
	internal static class NamespaceMarker
	{
	}
}

namespace Com.Ralnevo.G2W
{
	internal static class NamespaceMarker
	{
	}
}
