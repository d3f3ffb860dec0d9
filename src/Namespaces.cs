// Namespaces that files of src/ open with `using` but that hold no type of their own here.
namespace ItemInfo { }
namespace ShopInfo { }
namespace AttendRewardInfo { }
namespace MissionInfo { }
namespace StarterItemInfo { }
namespace RankInfo { }
namespace ADInfo { }
namespace OptionValue { }
namespace NSharedEnum { }
namespace DuplicationTables { }
namespace ClientDefine { }
namespace ClientCommon { }
namespace BT { }
