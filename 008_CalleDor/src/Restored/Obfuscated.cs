// The filter type's obfuscated namespace, imported everywhere because the type is used unqualified across the code;
// and namespaces the code imports that hold nothing it still uses.
global using AFy9ypRxdhDHY81lq77;
namespace DotNetBarLM { }
namespace Filters { }
namespace Startup { }
namespace CalleDor.Forms { }
namespace App.Startup { }
namespace CalleDor._5.Step_8 { }
