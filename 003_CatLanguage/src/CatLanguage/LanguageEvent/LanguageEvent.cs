using System;

namespace CatLanguage.LanguageEvent {
    /// <summary>Raised by FindForm for a find next or previous request.</summary>
    public delegate void FindEventHandler(object sender, FindEventArgs e);

    /// <summary>Raised by FindForm when it closes.</summary>
    public delegate void CloseEventHandler(object sender, EventArgs e);

    /// <summary>Raised by NewLanguageForm so that the language table is built again.</summary>
    public delegate void CreateDataTableEventHandler(object sender, EventArgs e);

    /// <summary>Raised by LanguageForm after a save, for a host that set one.</summary>
    public delegate void CallbackEventHandler(object sender, EventArgs e);
} // namespace CatLanguage.LanguageEvent
