// The pages, user controls and application that the store's Units classes name: the commit gives them no behaviour.
namespace Default {
  [Borland.Delphi.TUnitName("Default")]
  public class TWebForm1 : System.Web.UI.Page {
    /// <summary>
    /// The CLR runs this once, before the first page instance is made or a static member is used.
    /// This guarantees that the Default unit's class constructor has run before any page code.
    /// RunClassConstructor does nothing if that constructor has already run.
    /// </summary>
    static TWebForm1() {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Default.Units.Default).TypeHandle);
    }
  }
}
namespace Category {
  [Borland.Delphi.TUnitName("Category")]
  public class TWebForm1 : System.Web.UI.Page {
    /// <summary>
    /// The Category unit is started the same way, before the first Category page.
    /// </summary>
    static TWebForm1() {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Category.Units.Category).TypeHandle);
    }
  }
}
namespace Products {
  [Borland.Delphi.TUnitName("Products")]
  public class TWebForm1 : System.Web.UI.Page {
    /// <summary>
    /// The Products unit's class constructor runs once, the first time this page type is touched.
    /// </summary>
    static TWebForm1() {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Products.Units.Products).TypeHandle);
    }
  }
}
namespace Order {
  [Borland.Delphi.TUnitName("Order")]
  public class TWebForm1 : System.Web.UI.Page {
    /// <summary>
    /// The Order page starts the Order unit in the same way.
    /// </summary>
    static TWebForm1() {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Order.Units.Order).TypeHandle);
    }
  }
}
namespace Header {
  [Borland.Delphi.TUnitName("Header")]
  public class TWebUserControl1 : System.Web.UI.UserControl {
    /// <summary>
    /// User controls follow the page pattern: the Header unit is initialised once, before the first
    /// Header control is created.
    /// </summary>
    static TWebUserControl1() {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Header.Units.Header).TypeHandle);
    }
  }
}
namespace Menu {
  [Borland.Delphi.TUnitName("Menu")]
  public class TWebUserControl1 : System.Web.UI.UserControl {
    /// <summary>
    /// The Menu unit's class constructor runs before the first Menu control.
    /// </summary>
    static TWebUserControl1() {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Menu.Units.Menu).TypeHandle);
    }
  }
}
namespace Popular {
  [Borland.Delphi.TUnitName("Popular")]
  public class TWebUserControl1 : System.Web.UI.UserControl {
    /// <summary>
    /// The Popular unit is initialised before the first Popular control.
    /// </summary>
    static TWebUserControl1() {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Popular.Units.Popular).TypeHandle);
    }
  }
}
namespace NewPro {
  [Borland.Delphi.TUnitName("NewPro")]
  public class TWebUserControl1 : System.Web.UI.UserControl {
    /// <summary>
    /// The NewPro unit is initialised before the first NewPro control.
    /// </summary>
    static TWebUserControl1() {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(NewPro.Units.NewPro).TypeHandle);
    }
  }
}
namespace Login {
  [Borland.Delphi.TUnitName("Login")]
  public class TWebUserControl1 : System.Web.UI.UserControl {
    /// <summary>
    /// The Login unit is initialised before the first Login control.
    /// </summary>
    static TWebUserControl1() {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Login.Units.Login).TypeHandle);
    }
  }
}
namespace Global {
  [Borland.Delphi.TUnitName("Global")]
  public class TGlobal : System.Web.HttpApplication {
    /// <summary>
    /// The application class starts the Global unit before its first instance is created or a
    /// static member is used.
    /// </summary>
    static TGlobal() {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Global.Units.Global).TypeHandle);
    }
  }
}
