using System;

namespace BelteLin.Infrastructure
{
    /// <summary>
    /// 日誌記錄的功能套件列舉。
    /// </summary>
    [Flags]
    public enum Feature
    {
        /// <summary>
        /// [Flags] lets a logger enable any set of features with bitwise OR; a message logs when
        /// its bit is set in Features.
        /// </summary>
        None = 0x00000000,
        /// <summary>
        /// All sets every bit except the sign bit, so it covers features added later up to bit 30
        /// without being edited.
        /// </summary>
        All = 0x7FFFFFFF,

        Analysis = 0x00000001,
        AutoImport = 0x00000002,
        Dashboard = 0x00000004,
        HMApps = 0x00000008,
        HUDStats = 0x00000010,
        Import = 0x00000020,
        Licensing = 0x00000040,
        Opponents = 0x00000080,
        ReportStats = 0x00000100,
        Sessions = 0x00000200,
        SitNGoWizard = 0x00000400,
        DBControlPanel = 0x00000800,
        HandViewer = 0x00001000,
        LiveTracking = 0x00002000,
        /// <summary>
        /// HighPriority and General are bits like the others and are filtered the same way; nothing
        /// in the enum makes them always log.
        /// </summary>
        HighPriority = 0x00004000,
        General = 0x00008000,
    }

    /// <summary>
    /// Log output is filtered by the Features mask, while file count and size limit how much is
    /// kept; keyed timers let measurements overlap, each ended by its own key.
    /// </summary>
    public interface IHMLogger
    {
        /// <summary>
        /// 目前記錄的功能套件。
        /// </summary>
        Feature Features { get; set; }
        /// <summary>
        /// 要保留的記錄檔數量上限。
        /// </summary>
        int MaxNumLogFiles { get; set; }
        /// <summary>
        /// 一個記錄檔的最大大小。
        /// </summary>
        int LogFileMaxSizeInMB { get; set; }

        #region Log events

        /// <summary>
        /// 把指定的訊息寫進記錄檔。
        /// </summary>
        /// <param name="message">要記錄的訊息。</param>
        void Log(string message);
        /// <summary>
        /// 根據指定的功能套件把指定訊息寫入記錄檔。
        /// </summary>
        /// <param name="message">要記錄的訊息。</param>
        /// <param name="feature">與訊息關聯的功能套件。若未啟用此功能則訊息不記錄。</param>
        void Log(string message, Feature feature);
        /// <summary>
        /// 把指定的Exception的訊息寫入記錄檔。
        /// </summary>
        /// <param name="ex">例外狀況。</param>
        void Log(Exception ex);
        /// <summary>
        /// 以指定的功能套件寫入堆疊追蹤。
        /// </summary>
        /// <param name="feature">與訊息關聯的功能。若未啟用，則不記錄訊息。</param>
        void LogStackTrace(Feature feature);
        /// <summary>
        /// 寫出目前功能於訊息中。
        /// </summary>
        void LogFeatures();

        #endregion

        #region Timer events

        /// <summary>
        /// 開始計時。
        /// </summary>
        void TimerStart();
        /// <summary>
        /// 結束計時。
        /// </summary>
        void TimerEnd();
        /// <summary>
        /// 根據指定的鍵開始計時。
        /// </summary>
        /// <param name="key">用來結束計時的鍵。</param>
        void TimerStart(string key);
        /// <summary>
        /// 根據指定的鍵結束計時。
        /// </summary>
        /// <param name="key">要結束的計時所對應的鍵。</param>
        void TimerEnd(string key);

        #endregion

        #region Maintenance events

        /// <summary>
        /// 關閉記錄器。
        /// </summary>
        void Close();

        /// <summary>
        /// 取得所有記錄檔的內容。
        /// </summary>
        /// <returns>記錄檔的內容。</returns>
        string[] GetLogFileContents();
        #endregion
    }
}
