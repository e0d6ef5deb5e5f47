// The unit classes that the start's class constructor runs: the commit gives them no more than their names.
namespace loginForm { public class Unit { } }
namespace MainForm { public class Unit { } }
namespace AddUser { public class Unit { } }
namespace ModifyPassword { public class Unit { } }
namespace AddStInfo { public class Unit { } }
namespace ModifyStInfo { public class Unit { } }
namespace SearchStInfo { public class Unit { } }
namespace AddClassInfo { public class Unit { } }
namespace ModifyClassInfo { public class Unit { } }
namespace AddResult { public class Unit { } }
namespace ModifyResultInfo { public class Unit { } }
namespace SearchResultInfo { public class Unit { } }
