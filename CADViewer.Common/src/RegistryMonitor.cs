/*
 * Watches one key under HKEY_CURRENT_USER for a single change and reports it through the
 * OnRegistryChanged delegate. Start opens the key and arms an asynchronous RegNotifyChangeKeyValue
 * notification on a manual-reset event. It then registers a one-time thread-pool wait on that
 * event. When the event is signaled, Callback releases the wait, the event and the key, then
 * raises the delegate with the key name, so the monitor stays idle until Start is called again.
 * Dispose tears down the same three resources and clears the delegate.
 */
using Microsoft.Win32;
using System;
using System.Runtime.InteropServices;
using System.Threading;


namespace CADViewer.Common
{
    public class RegistryMonitor
    {
        /// <summary>
        /// The values are passed straight to RegNotifyChangeKeyValue as its filter bits and can be
        /// combined.
        /// </summary>
        [Flags]
        public enum RegNotifyFilter
        {
            ChangeName = 0x00000001,
            ChangeAttributes = 0x00000002,
            ChangeLastSet = 0x00000004,
            ChangeSecurity = 0x00000008,
            ThreadAgnostic = 0x10000000
        }

        [DllImport("Advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern int RegNotifyChangeKeyValue(
            SafeHandle hKey,
            bool bWatchSubtree,
            RegNotifyFilter dwNotifyFilter,
            SafeHandle hEvent,
            bool fAsynchronous);
        private string m_keyName;
        private RegNotifyFilter m_notifyFilter = RegNotifyFilter.ChangeLastSet;
        private RegisteredWaitHandle m_registered = null;
        private RegistryKey m_key = null;
        private ManualResetEvent m_waitHandle = null;
        /// <summary>
        /// Receives the monitor itself and the watched key path.
        /// </summary>
        public Action<object, string> OnRegistryChanged;


        public RegistryMonitor(string key, RegNotifyFilter notifyFilter)
        {
            m_keyName = key;
            m_notifyFilter = notifyFilter;
        }

        public void Start()
        {
            try
            {
                // Opens the key read-only. If the key does not exist, nothing is armed and no
                // notification arrives, and any exception in Start is swallowed.
                RegistryKey regKey = Registry.CurrentUser.OpenSubKey(m_keyName);
                if (regKey != null)
                {
                    m_key = regKey;
                    m_waitHandle = new ManualResetEvent(false);
                    // Watches only the key itself, not its subkeys. ThreadAgnostic is always added
                    // so the registration does not end with the thread that made this call,
                    // because the wait completes on a thread-pool thread.
                    RegNotifyChangeKeyValue(m_key.Handle, false, m_notifyFilter|RegNotifyFilter.ThreadAgnostic, m_waitHandle.SafeWaitHandle, fAsynchronous: true);
                    
                    // Timeout.Infinite waits forever. executeOnlyOnce matches the one-shot registry
                    // notification, so Callback runs once.
                    m_registered = ThreadPool.RegisterWaitForSingleObject(m_waitHandle, new WaitOrTimerCallback(Callback), null, Timeout.Infinite, executeOnlyOnce: true);
                }
            }
            catch (Exception ex)
            {
            }
        }



        private void Callback(object state, bool timedOut)
        {
            m_registered.Unregister(m_waitHandle);
            m_waitHandle.Close();
            m_key?.Close();

            if (!timedOut)
            {
                OnRegistryChanged?.Invoke(this, m_keyName);
            }
        }
        public void Dispose()
        {
            try
            {
                m_registered?.Unregister(m_waitHandle);
                m_waitHandle?.Close();
                m_key?.Close();
                OnRegistryChanged = null;
            }
            catch (Exception ex)
            {
            }
        }
    }
}
