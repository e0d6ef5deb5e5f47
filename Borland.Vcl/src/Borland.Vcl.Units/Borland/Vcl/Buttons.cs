/*
 * Links a speed button to an action. Changes to the action's Checked and GroupIndex are passed on
 * to the button's Down and GroupIndex, but only while the link conditions below hold. AssignClient
 * has to run before the other overrides, because they read FClient. The nested zx class keeps one
 * shared instance in bne and builds new links for a client through __n44d8890f883820620ec58307.
 */
namespace Borland.Vcl
{
    using Borland.Delphi;
    using Borland.Vcl.Units;
    using System;
    using System.Runtime;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [TUnitName("Borland.Vcl.Buttons")]
    public class TSpeedButtonActionLink : TControlActionLink
    {
        /// <summary>
        /// Typed copy of the client that AssignClient sets. It is null until then, and
        /// IsGroupIndexLinked checks for that.
        /// </summary>
        protected internal TSpeedButton FClient;

        static TSpeedButtonActionLink()
        {
            // Runs the Buttons unit's class constructor before this type is first used.
            RuntimeHelpers.RunClassConstructor(typeof(Units.Buttons).TypeHandle);
        }

        public TSpeedButtonActionLink(object AClient) : base(AClient)
        {
        }

        protected internal override void AssignClient(object AClient)
        {
            base.AssignClient(AClient);
            // The base class stores the client first. This cast then throws InvalidCastException
            // if the client is not a TSpeedButton.
            this.FClient = (TSpeedButton) AClient;
        }

        protected internal override bool IsCheckedLinked()
        {
            bool flag;
            // All four must hold: the base link, a nonzero GroupIndex, AllowAllUp, and Down
            // already equal to the action's Checked. For example, a button with GroupIndex 0
            // returns false, so SetChecked leaves Down alone.
            if ((((base.IsCheckedLinked() && (this.FClient.GroupIndex != 0)) && this.FClient.AllowAllUp) && (this.FClient.Down == ((TCustomAction) this.Action).Checked)) ? true : false)
            {
                flag = true;
            }
            else
            {
                flag = false;
            }
            return flag;
        }

        protected internal override bool IsGroupIndexLinked()
        {
            bool flag;
            // Returns false instead of throwing when no client has been assigned.
            if ((this.FClient != null) && (this.FClient.GroupIndex == ((TCustomAction) this.Action).GroupIndex))
            {
                flag = true;
            }
            else
            {
                flag = false;
            }
            return flag;
        }

        protected internal override void SetChecked(bool Value)
        {
            // Down is written only when IsCheckedLinked allows it, so a button outside a group
            // never changes here.
            if (this.IsCheckedLinked())
            {
                this.FClient.Down = Value;
            }
        }

        protected internal override void SetGroupIndex(int Value)
        {
            if (this.IsGroupIndexLinked())
            {
                this.FClient.GroupIndex = Value;
            }
        }

        [ComVisible(false), CLSCompliant(false)]
        public class zx : TControlActionLink.na
        {
            public static TSpeedButtonActionLink.zx bne;

            static zx()
            {
                // The shared instance is created before TSpeedButtonActionLink's class constructor
                // is run.
                TSpeedButtonActionLink.zx.bne = new TSpeedButtonActionLink.zx();
                RuntimeHelpers.RunClassConstructor(typeof(TSpeedButtonActionLink).TypeHandle);
            }

            public zx()
            {
                this.FInstanceTypeHandle = typeof(TSpeedButtonActionLink).TypeHandle;
                this.FClassParent = TControlActionLink.na.bam;
            }

            /// <summary>
            /// Wraps the given client in a new TSpeedButtonActionLink.
            /// </summary>
            public override object __n44d8890f883820620ec58307(object AClient)
            {
                object obj2 = new TSpeedButtonActionLink(AClient);
                return obj2;
            }
        }
    }
}
