// Namespaces imported by the KML options form that hold no type.
namespace LorbeBex.CatGeneral { }
namespace LorbeBex.SensorData { }
namespace LorbeBex.AProcessMessage { }
namespace LorbeBex.MapControl { }
namespace LorbeBex.ParseMessage { }
namespace LorbeBex.Settings { }
namespace Helpers { }
