// Namespaces that files of CatManager import without using a type from them.
namespace CatManager.CatformMain { }
namespace CatManager.PackedData { }
namespace CatManager.RecordManager { }
namespace CatManager.DownloadForm.DownloadFormData { }
namespace CatManager.UpgradeForm.UpgradeFormData { }
namespace CatManager.GpsMessageForm.GpsMessageFormData { }
namespace CatManager.UnitMessage { }
namespace CatManager.UpdateUnitForm { }
namespace CatManager.FileVersionData { }
