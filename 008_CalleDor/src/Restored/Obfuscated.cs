// Namespaces the code imports under obfuscated names; the filter type lives in the first, the others hold
// nothing the code still uses. The filter type is used unqualified across the code, so its namespace is imported everywhere.
global using AFy9ypRxdhDHY81lq77;
namespace CI3G82RfhiVb6LGE7kP { }
namespace IwQR4tRbEunISvONcNW { }
namespace VVTVopRAKkea9mvdw44 { }
namespace fs34XfufoX1H9tDH16 { }
namespace dVB9jQRqgF9kHQUx8U4 { }
namespace u6DQ26GO1L7GTcS6aTX { }
namespace xbs4Z5G3ARUWbZgI054 { }
namespace DotNetBarLM { }
namespace Filters { }
namespace Startup { }
namespace CalleDor.Forms { }
namespace App.Startup { }
namespace CalleDor._5.Step_8 { }
