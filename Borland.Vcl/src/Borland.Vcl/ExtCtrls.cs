/*
 * Wraps a Windows timer in a component. The constructor allocates a hidden window whose WndProc
 * receives timer messages, and UpdateTimer kills and possibly recreates timer id 1 on that window.
 * Interval, Enabled and the OnTimer handler share one rule: the timer runs only while Interval is
 * nonzero, Enabled is true and a handler is set. Each of their setters reapplies that rule through
 * UpdateTimer. Each tick reaches Timer, which calls the handler. Most other members forward to
 * TComponentHelper, TPersistentHelper or TObjectHelper.
 */
namespace Borland.Vcl
{
    using Borland.Delphi;
    using Borland.Delphi.Units;
    using Borland.Vcl.Units;
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design.Serialization;
    using System.Reflection;
    using System.Runtime;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [TUnitName("Borland.Vcl.ExtCtrls"), RootDesignerSerializer("", "", false)]
    public class TTimer : Component, IDisposable, u, ac
    {
        /// <summary>
        /// Milliseconds between ticks, passed to SetTimer. A value of 0 means no timer runs.
        /// </summary>
        internal uint FInterval;
        /// <summary>
        /// Hidden window from AllocateHWnd that owns the timer. It is set back to 0 once Dispose
        /// has freed it.
        /// </summary>
        internal uint FWindowHandle;
        /// <summary>
        /// The single handler; no timer is created while it is null.
        /// </summary>
        internal TNotifyEvent FOnTimer;
        internal bool FEnabled;
        protected internal bool Disposed_;

        public TTimer(Component AOwner)
        {
            // Registers this component with its owner through TComponentHelper before the timer
            // fields are set.
            TComponentHelper.Create(this, AOwner);
            this.FEnabled = true;
            // The default of 0x3e8 is 1000 ms, which matches the DefaultValue on Interval.
            this.FInterval = 0x3e8;
            // UpdateTimer is not called here, so no Windows timer exists until a setter or the
            // OnTimer accessor runs it.
            this.FWindowHandle = WinUtils.AllocateHWnd(new TWndMethod(this.WndProc));
        }

        public virtual void Dispose()
        {
            if (!this.Disposed_)
            {
                // FEnabled is cleared first, so the UpdateTimer call below only kills the timer
                // and does not recreate it before the window is freed.
                this.FEnabled = false;
                if (this.FWindowHandle != 0)
                {
                    this.UpdateTimer();
                    WinUtils.DeallocateHWnd(this.FWindowHandle);
                    // Zeroing the handle keeps UpdateTimer from being called with the freed window
                    // during disposal.
                    this.FWindowHandle = 0;
                }
                GC.SuppressFinalize(this);
                base.Dispose();
                this.Disposed_ = true;
            }
        }

        /// <summary>
        /// These public members forward to TComponentHelper, which does the component bookkeeping
        /// for this instance.
        /// </summary>
        public void DestroyComponents()
        {
            TComponentHelper.DestroyComponents(this);
        }

        public void Destroying()
        {
            TComponentHelper.Destroying(this);
        }

        public virtual bool ExecuteAction(TBasicAction Action)
        {
            return TComponentHelper.ExecuteAction(this, Action);
        }

        public Component FindComponent([In] string AName)
        {
            return TComponentHelper.FindComponent(this, AName);
        }

        public void FreeNotification(Component AComponent)
        {
            TComponentHelper.FreeNotification(this, AComponent);
        }

        public TComponentEnumerator GetEnumerator()
        {
            return TComponentHelper.GetEnumerator(this);
        }

        protected internal virtual void AssignTo(MarshalByRefObject Dest)
        {
            TPersistentHelper.AssignTo(this, Dest);
        }

        /// <summary>
        /// The explicit ac and u members forward to the matching virtual members, so a subclass
        /// override also answers calls made through the interface.
        /// </summary>
        void ac.AssignTo(MarshalByRefObject Dest)
        {
            this.AssignTo(Dest);
        }

        public virtual void Assign(MarshalByRefObject Source)
        {
            TPersistentHelper.Assign(this, Source);
        }

        public virtual IDesignerNotify GetRootDesigner()
        {
            IDesignerNotify designer = TPersistentHelper.GetRootDesigner(this);
            return designer;
        }

        protected internal void ChangeName([In, TComponentName] string NewName)
        {
            TComponentHelper.ChangeName(this, NewName);
        }

        public static void ChangeComponentName(Component Instance, [In] string NewName)
        {
            TComponentHelper.ChangeComponentName(Instance, NewName);
        }

        protected internal virtual void DefineProperties(TFiler Filer)
        {
            TComponentHelper.DefineProperties(this, Filer);
        }

        void ac.DefineProperties(TFiler Filer)
        {
            this.DefineProperties(Filer);
        }

        protected internal virtual void GetChildren(TGetChildProc Proc, Component Root)
        {
            TComponentHelper.GetChildren(this, Proc, Root);
        }

        void u.GetChildren(TGetChildProc Proc, Component Root)
        {
            this.GetChildren(Proc, Root);
        }

        protected internal virtual Component GetChildOwner()
        {
            Component component = TComponentHelper.GetChildOwner(this);
            return component;
        }

        Component u.GetChildOwner()
        {
            Component component = this.GetChildOwner();
            return component;
        }

        protected internal virtual Component GetChildParent()
        {
            Component component = TComponentHelper.GetChildParent(this);
            return component;
        }

        Component u.GetChildParent()
        {
            Component component = this.GetChildParent();
            return component;
        }

        protected internal virtual MarshalByRefObject GetOwner()
        {
            MarshalByRefObject obj2 = TComponentHelper.GetOwner(this);
            return obj2;
        }

        MarshalByRefObject ac.GetOwner()
        {
            MarshalByRefObject obj2 = this.GetOwner();
            return obj2;
        }

        protected internal TComponentSite GetSiteObject()
        {
            TComponentSite site = TComponentHelper.GetSiteObject(this);
            return site;
        }
        [return: TComponentName]
        protected internal string GetName()
        {
            string nAME = TComponentHelper.GetName(this);
            return nAME;
        }

        protected internal void HandleDisposed(object Sender, EventArgs Args)
        {
            TComponentHelper.HandleDisposed(this, Sender, Args);
        }

        protected internal virtual void Loaded()
        {
            TComponentHelper.Loaded(this);
        }

        void u.Loaded()
        {
            this.Loaded();
        }

        protected internal virtual void Notification(Component AComponent, TOperation Operation)
        {
            TComponentHelper.Notification(this, AComponent, Operation);
        }

        void u.Notification(Component AComponent, TOperation Operation)
        {
            this.Notification(AComponent, Operation);
        }

        /// <summary>
        /// Synchronized locks on this instance, as get_OnTimer and the event accessors also do, so
        /// reads and writes of the handler do not interleave.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnTimer(TNotifyEvent Value)
        {
            this.SetOnTimer(Value);
        }

        protected internal virtual void PaletteCreated()
        {
            TComponentHelper.PaletteCreated(this);
        }

        void u.PaletteCreated()
        {
            this.PaletteCreated();
        }

        protected internal virtual void ReadState(TReader Reader)
        {
            TComponentHelper.ReadState(this, Reader);
        }

        void u.ReadState(TReader Reader)
        {
            this.ReadState(Reader);
        }

        protected internal void SetAncestor(bool Value)
        {
            TComponentHelper.SetAncestor(this, Value);
        }

        protected internal void SetInline(bool Value)
        {
            TComponentHelper.SetInline(this, Value);
        }

        protected internal void SetDesignInstance(bool Value)
        {
            TComponentHelper.SetDesignInstance(this, Value);
        }

        protected internal virtual void SetChildOrder(Component Child, int Order)
        {
            TComponentHelper.SetChildOrder(this, Child, Order);
        }

        void u.SetChildOrder(Component Child, int Order)
        {
            this.SetChildOrder(Child, Order);
        }

        protected internal virtual void ValidateRename(Component AComponent, [In] string CurName, [In] string NewName)
        {
            TComponentHelper.ValidateRename(this, AComponent, CurName, NewName);
        }

        /// <summary>
        /// When a caller omits SetChildren, it defaults to true.
        /// </summary>
        protected internal void SetDesigning(bool Value, [DefaultParameterValue(true)] bool SetChildren)
        {
            TComponentHelper.SetDesigning(this, Value, SetChildren);
        }

        public virtual void SetParentComponent(Component Value)
        {
            TComponentHelper.SetParentComponent(this, Value);
        }

        public void SetSubComponent(bool IsSubComponent)
        {
            TComponentHelper.SetSubComponent(this, IsSubComponent);
        }

        protected internal virtual void SetName([In, TComponentName] string NewName)
        {
            TComponentHelper.SetName(this, NewName);
        }

        void u.SetName(string NewName)
        {
            this.SetName(NewName);
        }

        public void set_Name([In, TComponentName] string NewName)
        {
            this.SetName(NewName);
        }

        protected internal void SetTag([Variant] object Value)
        {
            TComponentHelper.SetTag(this, Value);
        }

        protected internal virtual void Updated()
        {
            TComponentHelper.Updated(this);
        }

        void u.Updated()
        {
            this.Updated();
        }

        public virtual bool UpdateAction(TBasicAction Action)
        {
            return TComponentHelper.UpdateAction(this, Action);
        }

        protected internal virtual void Updating()
        {
            TComponentHelper.Updating(this);
        }

        void u.Updating()
        {
            this.Updating();
        }

        protected internal virtual void ValidateContainer(Component AComponent)
        {
            TComponentHelper.ValidateContainer(this, AComponent);
        }

        void u.ValidateContainer(Component AComponent)
        {
            this.ValidateContainer(AComponent);
        }

        protected internal virtual void ValidateInsert(Component AComponent)
        {
            TComponentHelper.ValidateInsert(this, AComponent);
        }

        void u.ValidateInsert(Component AComponent)
        {
            this.ValidateInsert(AComponent);
        }

        void u.ValidateRename(Component AComponent, string CurName, string NewName)
        {
            this.ValidateRename(AComponent, CurName, NewName);
        }

        protected internal virtual void WriteState(TWriter Writer)
        {
            TComponentHelper.WriteState(this, Writer);
        }

        void u.WriteState(TWriter Writer)
        {
            this.WriteState(Writer);
        }

        public bool stored_Name()
        {
            return TComponentHelper.stored_Name(this);
        }

        public static void SetComponentParent(Component Instance, Component Parent)
        {
            TComponentHelper.SetComponentParent(Instance, Parent);
        }

        [return: Variant]
        protected internal object GetTag()
        {
            object tag = TComponentHelper.GetTag(this);
            return tag;
        }

        public virtual string GetNamePath()
        {
            string namePath = TComponentHelper.GetNamePath(this);
            return namePath;
        }

        public virtual Component GetParentComponent()
        {
            Component component = TComponentHelper.GetParentComponent(this);
            return component;
        }

        public virtual bool HasParent()
        {
            bool flag = TComponentHelper.HasParent(this);
            return flag;
        }

        public void InsertComponent(Component AComponent)
        {
            TComponentHelper.InsertComponent(this, AComponent);
        }

        public bool IsImplementorOf([In, IInterface] object I)
        {
            bool flag = TComponentHelper.IsImplementorOf(this, I);
            return flag;
        }

        public void RemoveComponent(Component AComponent)
        {
            TComponentHelper.RemoveComponent(this, AComponent);
        }

        public void RemoveFreeNotification(Component AComponent)
        {
            TComponentHelper.RemoveFreeNotification(this, AComponent);
        }

        public bool ReferenceInterface([In, IInterface] object I, TOperation Operation)
        {
            bool flag = TComponentHelper.ReferenceInterface(this, I, Operation);
            return flag;
        }

        /// <summary>
        /// Called from WndProc on each tick. A null handler makes it do nothing, and subclasses may
        /// override it.
        /// </summary>
        protected virtual void Timer()
        {
            if (this.FOnTimer != null)
            {
                this.FOnTimer(this);
            }
        }
        /// <summary>
        /// The type-information members forward to TObjectHelper. The static ones take a zz
        /// instance as Self.
        /// </summary>
        [return: Borland.Delphi.TAliasType(typeof(e))]
        public e ClassType()
        {
            e type = TObjectHelper.ClassType(this);
            return type;
        }

        [TMethod(4u)]
        [return: Borland.Delphi.TAliasType(typeof(e))]
        public static e ClassParent(zz Self)
        {
            e type = TObjectHelper.ClassParent(Self);
            return type;
        }

        [TMethod(4u)]
        public static Type ClassInfo(zz Self)
        {
            Type type = TObjectHelper.ClassInfo(Self);
            return type;
        }

        [TMethod(4u)]
        public static string ClassName(zz Self)
        {
            string str = TObjectHelper.ClassName(Self);
            return str;
        }

        [TMethod(4u)]
        public static bool ClassNameIs(zz Self, [In] string Name)
        {
            bool flag = TObjectHelper.ClassNameIs(Self, Name);
            return flag;
        }

        [TMethod(4u)]
        public static bool InheritsFrom(zz Self, e AClass)
        {
            bool flag = TObjectHelper.InheritsFrom(Self, AClass);
            return flag;
        }

        [TMethod(4u)]
        public static MemberInfo MethodAddress(zz Self, [In] string AName)
        {
            MemberInfo member = TObjectHelper.MethodAddress(Self, AName);
            return member;
        }

        [TMethod(4u)]
        public static string MethodName(zz Self, MemberInfo ACode)
        {
            string str = TObjectHelper.MethodName(Self, ACode);
            return str;
        }

        public object FieldAddress([In] string AName)
        {
            object obj2 = TObjectHelper.FieldAddress(this, AName);
            return obj2;
        }

        public void Dispatch(ref object Message)
        {
            TObjectHelper.Dispatch(this, ref Message);
        }

        public void Free()
        {
            TObjectHelper.Free(this);
        }

        static TTimer()
        {
            // Runs the ExtCtrls unit's class constructor before TTimer is first used.
            RuntimeHelpers.RunClassConstructor(typeof(Units.ExtCtrls).TypeHandle);
        }

        /// <summary>
        /// The event holds one handler, not a multicast list. Adding replaces any existing handler.
        /// Removing clears it only when the delegate is the same reference as the stored one, so
        /// removing a newly built delegate for the same method leaves the handler in place.
        /// </summary>
        public event TNotifyEvent OnTimer
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.set_OnTimer(value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                if ((object) this.get_OnTimer() == (object) value)
                {
                    this.set_OnTimer(null);
                }
            }
        }

        [ComVisible(false), CLSCompliant(false)]
        public class zz : e
        {
            public static TTimer.zz bng;

            static zz()
            {
                // The shared bng instance is created before TTimer's class constructor is run.
                TTimer.zz.bng = new TTimer.zz();
                RuntimeHelpers.RunClassConstructor(typeof(TTimer).TypeHandle);
            }

            public zz()
            {
                this.FInstanceTypeHandle = typeof(TTimer).TypeHandle;
            }

            public virtual object __n44d8890f883820620ec58307(Component AOwner)
            {
                // Builds a TTimer owned by AOwner.
                object obj2 = new TTimer(AOwner);
                return obj2;
            }

            protected internal virtual void UpdateRegistry(bool Register, [In] string ClassID, [In] string ProgID)
            {
                // Forwards to TComponentHelper with the two strings it was given.
                TComponentHelper.UpdateRegistry(this, Register, ClassID, ProgID);
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TNotifyEvent get_OnTimer()
        {
            TNotifyEvent fOnTimer = this.FOnTimer;
            return fOnTimer;
        }

        internal void SetEnabled(bool Value)
        {
            // Equal values are skipped, so re-setting Enabled does not restart the timer's
            // countdown.
            if (Value != this.FEnabled)
            {
                this.FEnabled = Value;
                this.UpdateTimer();
            }
        }

        internal void SetInterval(uint Value)
        {
            // Equal intervals are skipped for the same reason. Any other value restarts the
            // countdown from the new interval.
            if (Value != this.FInterval)
            {
                this.FInterval = Value;
                this.UpdateTimer();
            }
        }

        internal void SetOnTimer(TNotifyEvent Value)
        {
            // No equality check here, so setting the same handler again still kills and recreates
            // the timer and restarts its countdown.
            this.FOnTimer = Value;
            this.UpdateTimer();
        }

        [return: TComponentName]
        public string get_Name()
        {
            string name = this.GetName();
            return name;
        }

        internal void UpdateTimer()
        {
            // Every change starts by killing timer id 1. The result is ignored, so this call is
            // harmless when no timer exists.
            Windows.KillTimer(this.FWindowHandle, 1);
            if (((this.FInterval != 0) && this.FEnabled) && (this.FOnTimer != null))
            {
                // With a null callback, Windows posts the timer message to FWindowHandle, where
                // WndProc handles it.
                uint num = Windows.SetTimer(this.FWindowHandle, 1, this.FInterval, null);
                if (num == 0)
                {
                    // A zero result means no timer could be created. In that case EOutOfResources
                    // is raised, and the component is left without a running timer.
                    throw new EOutOfResources(System.bnt(typeof(Consts), "Borland.Vcl.Consts:SNoTimers"));
                }
            }
        }

        internal void WndProc(ref TMessage Msg)
        {
            // Only this message number runs Timer. Every other message goes to DefWindowProc.
            if (Msg.Msg == 0x113)
            {
                try
                {
                    this.Timer();
                    return;
                }
                catch (Exception exception)
                {
                    // The exception is unwrapped and assigned to System.bns, reported through
                    // Application.HandleException, and then cleared. Returning normally keeps it
                    // from propagating out of the window procedure, so later ticks still arrive.
                    System.bns = !(exception is RuntimeWrappedException) ? exception : ((RuntimeWrappedException) exception).WrappedException;
                    Forms.Application.HandleException(this);
                    System.bns = null;
                    return;
                }
            }
            Msg.Result = Windows.DefWindowProc(this.FWindowHandle, (uint) Msg.Msg, Msg.WParam, Msg.LParam);
        }

        [BrowsableAttribute(true), DefaultValue((short) -1)]
        public bool Enabled
        {
            get
            {
                bool fEnabled = this.FEnabled;
                return fEnabled;
            }
            set
            {
                this.SetEnabled(value);
            }
        }

        [BrowsableAttribute(true), DefaultValue(0x3e8)]
        public uint Interval
        {
            get
            {
                uint fInterval = this.FInterval;
                return fInterval;
            }
            set
            {
                this.SetInterval(value);
            }
        }

        [BrowsableAttribute(true), Variant]
        public object Tag
        {
            [return: Variant]
            get
            {
                object tag = this.GetTag();
                return tag;
            }
            [param: Variant]
            set
            {
                this.SetTag(value);
            }
        }
    }
}
