/*
 * Wraps a single TCustomProvider so it can be used through the IAppServer interface in-process.
 * Each explicit interface member forwards to a protected AS_ method, which forwards to the
 * matching provider call and drops ProviderName. The provider is either supplied by the caller or
 * created here as a TDataSetProvider around a dataset; only a provider created here is freed on
 * Dispose. The nested zj class is a class reference that builds instances through the three
 * constructors.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl.Units;
using Type = System.Type;
namespace Borland.Vcl
{
	[Borland.Delphi.TUnitName("Borland.Vcl.Provider")]
	public class TLocalAppServer
		: Borland.Vcl.Units.IAppServer, System.IDisposable
	{
		/// <summary>
		/// Receives every forwarded call; set by either provider constructor and left unset by the
		/// parameterless one.
		/// </summary>
		private Borland.Vcl.Classes.TCustomProvider FProvider;
		/// <summary>
		/// True only when the dataset constructor built FProvider, marking it as owned and freed by
		/// Dispose.
		/// </summary>
		private bool FProviderCreated;
		/// <summary>
		/// Set by the first Dispose so that later calls do nothing.
		/// </summary>
		protected internal bool Disposed_;
		[return: OleVariant]
		protected internal object AS_ApplyUpdates([In] string ProviderName, [OleVariant] object Delta, int MaxErrors, out int ErrorCount, [OleVariant] ref object OwnerData)
		{
			// ProviderName is not read; the call always reaches the single wrapped provider.
			object result = this.FProvider.ApplyUpdates(Delta, MaxErrors, out ErrorCount, ref OwnerData);
			return result;
		}
		[return: OleVariant]
		object Borland.Vcl.Units.IAppServer.AS_ApplyUpdates(string ProviderName, [OleVariant] object Delta, int MaxErrors, out int ErrorCount, [OleVariant] ref object OwnerData)
		{
			return this.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
		}
		protected internal TVarArrayData AS_GetRecords([In] string ProviderName, int Count, out int RecsOut, int Options, [In] string CommandText, [OleVariant] ref object Params, [OleVariant] ref object OwnerData)
		{
			// The provider's variant result is turned into TVarArrayData to match the interface's
			// return type, while RecsOut and the ref parameters come back from the provider
			// unchanged.
			TVarArrayData result = Borland.Vcl.Units.DSIntf.VarToVarArrayData(this.FProvider.GetRecords(Count, out RecsOut, Options, CommandText, ref Params, ref OwnerData));
			return result;
		}
		TVarArrayData Borland.Vcl.Units.IAppServer.AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object Params, ref object OwnerData)
		{
			return this.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref Params, ref OwnerData);
		}
		[return: OleVariant]
		protected internal object AS_DataRequest([In] string ProviderName, [OleVariant] object Data)
		{
			object result = this.FProvider.DataRequest(Data);
			return result;
		}
		[return: OleVariant]
		object Borland.Vcl.Units.IAppServer.AS_DataRequest(string ProviderName, object Data)
		{
			return this.AS_DataRequest(ProviderName, Data);
		}
		[return: OleVariant]
		protected internal virtual object AS_GetProviderNames()
		{
			// Returns a Null variant rather than a list of names, since there is only one
			// provider; being virtual, a subclass can supply names instead.
			object result = OleVariantHelper.op_Implicit(Borland.Vcl.Units.Variants.Null());
			return result;
		}
		[return: OleVariant]
		object Borland.Vcl.Units.IAppServer.AS_GetProviderNames()
		{
			return this.AS_GetProviderNames();
		}
		[return: OleVariant]
		protected internal object AS_GetParams([In] string ProviderName, [OleVariant] ref object OwnerData)
		{
			object result = this.FProvider.GetParams(ref OwnerData);
			return result;
		}
		[return: OleVariant]
		object Borland.Vcl.Units.IAppServer.AS_GetParams(string ProviderName, [OleVariant] ref object OwnerData)
		{
			return this.AS_GetParams(ProviderName, ref OwnerData);
		}
		[return: OleVariant]
		protected internal object AS_RowRequest([In] string ProviderName, [OleVariant] object Row, int RequestType, [OleVariant] ref object OwnerData)
		{
			object result = this.FProvider.RowRequest(Row, RequestType, ref OwnerData);
			return result;
		}
		[return: OleVariant]
		object Borland.Vcl.Units.IAppServer.AS_RowRequest(string ProviderName, [OleVariant] object Row, int RequestType, [OleVariant] ref object OwnerData)
		{
			return this.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
		}
		protected internal void AS_Execute([In] string ProviderName, [In] string CommandText, [OleVariant] ref object Params, [OleVariant] ref object OwnerData)
		{
			this.FProvider.Execute(CommandText, ref Params, ref OwnerData);
		}
		void Borland.Vcl.Units.IAppServer.AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
		{
			this.AS_Execute(ProviderName, CommandText, ref Params, ref OwnerData);
		}
		[return: HRESULT]
		protected internal int InterfaceSupportsErrorInfo([In] System.Guid iid)
		{
			int result;
			// Returns S_OK (0) only for this one interface GUID and S_FALSE (1) for any other,
			// telling COM which interface supports error info.
			if (new System.Guid("1AEFCC20-7A24-11D2-98B0-C69BEB4B5B6D").Equals((object)iid))
			{
				result = 0;
			}
			else
			{
				result = 1;
			}
			return result;
		}
		static TLocalAppServer()
		{
			// Makes sure the Provider unit's class constructor has run before any instance of this
			// class is used.
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Provider).TypeHandle);
		}
		public TLocalAppServer(Borland.Vcl.Classes.TCustomProvider AProvider)
		{
			// The caller keeps ownership: FProviderCreated stays false, so Dispose will not free
			// this provider.
			this.FProvider = AProvider;
		}
		public TLocalAppServer(Borland.Vcl.Classes.TDataSet ADataset)
		{
			// Creates a TDataSetProvider with a null owner and points it at the dataset; since
			// nothing else owns it, this class marks it as its own to free.
			this.FProvider = new Borland.Vcl.Provider.TDataSetProvider(null);
			(this.FProvider as Borland.Vcl.Provider.TDataSetProvider).DataSet = ADataset;
			this.FProviderCreated = true;
		}
		public virtual void Dispose()
		{
			if (!this.Disposed_)
			{
				if (this.FProviderCreated)
				{
					// FreeAndNil takes a ref object, so the field is copied into a local, freed
					// and nulled there, and the null is written back so FProvider does not keep
					// pointing at the freed provider.
					object provider = this.FProvider;
					Borland.Vcl.Units.SysUtils.FreeAndNil(ref provider);
					this.FProvider = provider as Borland.Vcl.Classes.TCustomProvider;
				}
				this.Disposed_ = true;
			}
		}
		public void Free()
		{
			Borland.Delphi.TObjectHelper.Free(this);
		}
		public Borland.Delphi.TClass ClassType()
		{
			return Borland.Delphi.TObjectHelper.ClassType(this);
		}
		[Borland.Delphi.TMethod(4u)]
		public static string ClassName(TLocalAppServer.zj Self)
		{
			return Borland.Delphi.TObjectHelper.ClassName(Self);
		}
		[Borland.Delphi.TMethod(4u)]
		public static bool ClassNameIs(TLocalAppServer.zj Self, [In] string Name)
		{
			return Borland.Delphi.TObjectHelper.ClassNameIs(Self, Name);
		}
		[Borland.Delphi.TMethod(4u)]
		public static Borland.Delphi.TClass ClassParent(TLocalAppServer.zj Self)
		{
			return Borland.Delphi.TObjectHelper.ClassParent(Self);
		}
		[Borland.Delphi.TMethod(4u)]
		public static Type ClassInfo(TLocalAppServer.zj Self)
		{
			return Borland.Delphi.TObjectHelper.ClassInfo(Self);
		}
		[Borland.Delphi.TMethod(4u)]
		public static bool InheritsFrom(TLocalAppServer.zj Self, Borland.Delphi.TClass AClass)
		{
			return Borland.Delphi.TObjectHelper.InheritsFrom(Self, AClass);
		}
		[Borland.Delphi.TMethod(4u)]
		public static System.Reflection.MemberInfo MethodAddress(TLocalAppServer.zj Self, [In] string AName)
		{
			return Borland.Delphi.TObjectHelper.MethodAddress(Self, AName);
		}
		[Borland.Delphi.TMethod(4u)]
		public static string MethodName(TLocalAppServer.zj Self, System.Reflection.MemberInfo ACode)
		{
			return Borland.Delphi.TObjectHelper.MethodName(Self, ACode);
		}
		public object FieldAddress([In] string AName)
		{
			return Borland.Delphi.TObjectHelper.FieldAddress(this, AName);
		}
		public void Dispatch(ref object Message)
		{
			Borland.Delphi.TObjectHelper.Dispatch(this, ref Message);
		}
		public TLocalAppServer()
			:base()
		{
		}
		[ComVisibleAttribute(false)]
		[System.CLSCompliant(false)]
		public class zj
			: Borland.Delphi.TClass
		{
			public zj()
				:base()
			{
				this.FInstanceTypeHandle = typeof(TLocalAppServer).TypeHandle;
			}
			/// <summary>
			/// Shared instance of this class reference, created once in the static constructor.
			/// </summary>
			public static zj boc;
			/// <summary>
			/// Overloads of this name match the three TLocalAppServer constructors, so building
			/// through the class reference runs the same ownership rules as calling new directly.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307(Borland.Vcl.Classes.TCustomProvider AProvider)
			{
				object result = new TLocalAppServer(AProvider);
				return result;
			}
			public virtual object __n44d8890f883820620ec58307(Borland.Vcl.Classes.TDataSet ADataset)
			{
				object result = new TLocalAppServer(ADataset);
				return result;
			}
			public virtual object __n44d8890f883820620ec58307()
			{
				object result = new TLocalAppServer();
				return result;
			}
			static zj()
			{
				boc = new zj();
				// Also runs TLocalAppServer's static constructor, so building the class reference
				// pulls in the Provider unit initialization as well.
				RuntimeHelpers.RunClassConstructor(typeof(TLocalAppServer).TypeHandle);
			}
		}
	}
}
