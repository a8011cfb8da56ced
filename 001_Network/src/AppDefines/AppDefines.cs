// TeamManager imports these parts of AppDefines; none of their types is left in this code, so
// the namespaces are declared empty for the imports to resolve.
namespace AppDefines.Club { }
namespace AppDefines.Colosseum { }
namespace AppDefines.Common { }
namespace AppDefines.Converter { }
namespace AppDefines.Footballer { }
namespace AppDefines.Guild { }
namespace AppDefines.Item { }
namespace AppDefines.Normalize { }
namespace AppDefines.Pc { }
namespace AppDefines.UserData { }
