using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace EcMasterDotNet
{
	/// <summary>
	/// Notification Distributor Class must be a singleton
	/// to meet the requirements of static calls to the
	/// P/Invoked unmanaged code.
	/// </summary>
	public partial class CNotifDistributor : IDisposable
	{
		// Maximum message length to copy from unmanaged message buffer
		public static uint  S_MAX_MESSAGE_SIZE      = 512;

		public EcNotification OnEcNotification;
		public AppNotification OnAppNotification;
		public RasNotification OnRasNotification;
		public TranslateNotification OnTranslateNotification;
		public PerfNotification OnPerfNotification;

		internal uint[] m_adwErrorCounter = new uint[38];

		private GCHandle gchEcEvent;
		private NativeEcEventNotif m_pfNativEcEvent;
		private GCHandle gchRasEvent;
		private NativeRapiNotif m_pfNativRasEvent;
		private GCHandle gchPerfEvent;
		private NativePerfNotif m_pfNativPerfEvent;

		internal CNotifDistributor()
		{
			// Each native callback delegate is kept in a field and held by a GCHandle, so the
			// collector cannot reclaim it while unmanaged code still holds the function pointer
			// taken from it.
			m_pfNativEcEvent = new NativeEcEventNotif(throwEcEvent);
			GCHandle gchand  = GCHandle.Alloc(m_pfNativEcEvent,
				GCHandleType.Normal);
			gchEcEvent = gchand;

			m_pfNativRasEvent = new NativeRapiNotif(throwRasEvent);
			gchand = GCHandle.Alloc(m_pfNativRasEvent,
				GCHandleType.Normal);
			gchRasEvent = gchand;

			m_pfNativPerfEvent = new NativePerfNotif(throwPerfEvent);
			gchand = GCHandle.Alloc(m_pfNativPerfEvent,
				GCHandleType.Normal);
			gchPerfEvent = gchand;
		}

		internal unsafe uint throwRasEvent(uint dwCode, _EC_T_NOTIFYPARMS *unmParms)
		{
			// A null parameter block or input buffer is answered with the error code below and no
			// handler is called.
			if(unmParms != null && unmParms->pbyInBuf != null)
			{
				if(null != OnRasNotification){

					DN_NotifyType eType =
						getNotificationType(dwCode);
						Object obj = parseRASNotificationData(dwCode, unmParms);
						string sText = parseRASNotificationErrMsg(dwCode, unmParms);
					// Handlers run on thread-pool threads, so the native caller returns without
					// waiting; arguments are decoded here, before the call returns, while the
					// unmanaged buffer is still valid.
					AsyncHelper.FireAsync(OnRasNotification, new object[4]{(Enum)eType, (DN_RasNotifyCode)dwCode, obj, sText});
				}

				return 0;
			}
			else
				return 0x9811000B;
		}

		internal DN_NotifyType getNotificationType(uint dwCode)
		{
			// 0x10021 would fall in the error group by its mask, so it is checked first and
			// reported as info instead.
			if(dwCode==0x10021)
			{
				//change hot connect code to info
				return DN_NotifyType.EInfo;
			}

			// The mask 0xFFFF0000 picks only the bits that separate the notification groups, so
			// codes within one group map to the same type; e.g. 0x20005 & 0xFFFF0000 is 0x20000, a
			// mailbox notification.
			switch(dwCode & 0xFFFF0000u)
			{
				case 0x0:
				case 0x100000:
					return DN_NotifyType.EInfo;
				case 0x10000:
				case 0x110000:
					return DN_NotifyType.EError;
				case 0x20000:
					return DN_NotifyType.EMailBox;
				case 0x30000:
					return DN_NotifyType.EBusScan;
				case 0x40000:
					return DN_NotifyType.EHotConnect;
				case 0x80000:
					return DN_NotifyType.EErrCtrl;
			}
			// Codes whose masked value matches no case get the enum's zero value rather than an
			// error.
			return default(DN_NotifyType);
		}

		internal unsafe void throwPerfEvent(sbyte *pszFktName , uint dwTime)
		{
			// The function name is copied into a managed string now because the native pointer may
			// not outlive this call.
			if(pszFktName != null)
				if(null != OnPerfNotification)
					AsyncHelper.FireAsync(OnPerfNotification, new object[2]{new String(pszFktName), dwTime});
		}

		// return call back adress
		internal IntPtr getEcNotifCallback()
		{
			// The pointer stays usable only while the delegate is alive, which the GCHandle from
			// the constructor ensures.
			return Marshal.GetFunctionPointerForDelegate(m_pfNativEcEvent);
		}

		// return call back adress
		internal IntPtr getRasNotifCallback()
		{
			return Marshal.GetFunctionPointerForDelegate(m_pfNativRasEvent);
		}

		// return call back adress
		internal IntPtr getPerfNotifCallback()
		{
			return Marshal.GetFunctionPointerForDelegate(m_pfNativPerfEvent);
		}

		// ensure deleting of unmanaged structures
		protected virtual void Dispose( bool disposing )
		{
			if( disposing )
			{
				Destroy();
			}
		}

		#region IDisposable Member
		// Implement interface IDisposable
		public void Dispose()
		{
			// true for managed + unmanaged calls
			Dispose( true );
			// No finalizer runs after an explicit dispose, so Destroy is not reached twice through
			// that path.
			GC.SuppressFinalize( this );
		}

		#endregion

	}  // CNotifDistributor class

	//*************************************************************************************************
	/// <summary>
	///  Invokes Notification Callbacks Asynchronously in own threads from thread pool
	/// </summary>
    public class AsyncHelper
    {
        public static void FireAndForget(Delegate d, object[] args)
        {
            // Unlike FireAsync, the delegate is queued as one item, so its subscribers run in
            // order on one thread.
            ThreadPool.QueueUserWorkItem(new WaitCallback(new Target(d, args).ExecuteDelegate));
        }

        public static void FireAsync(Delegate del, object[] args)
        {
            if (del != null)
            {
                // Each subscriber is queued on its own, so one slow or throwing handler does not
                // hold up the others.
                Delegate[] List = del.GetInvocationList();
                for (int i = 0; i < List.Length; i++)
                    ThreadPool.QueueUserWorkItem(new WaitCallback(new Target(List[i], args).ExecuteDelegate));
            }
        }

        public class Target
        {
            private readonly Delegate targetDelegate;
            private readonly Object[] Args;

            public Target(Delegate d, object[] args)
            {
                targetDelegate = d;
                Args = args;
            }

            public void ExecuteDelegate(object d)
            {
                // Exceptions from handlers are swallowed because nothing on a pool thread could
                // catch them, and an unhandled one would end the process.
                try
                { targetDelegate.DynamicInvoke(Args); }
                catch (Exception)
                { }
                return;
            }
        }
    }
}  // namespace EcMasterDotNet
