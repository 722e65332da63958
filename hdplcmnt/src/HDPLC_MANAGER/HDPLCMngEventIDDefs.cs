/*
 * Maps manager event names onto EVENT_ID values, so each Run switch can match request events
 * directly. Every member equals its EVENT_ID counterpart, and the enums are kept separate by
 * purpose.
 */
namespace HDPLC_MANAGER
{
    /// <summary>
    /// 各処理クラスの Run が switch で使うイベントID。値は要求イベントが持つ EVENT_ID と同じ。
    /// </summary>
    public enum CLASS_EVENT
    {
        HDPLC_REQ_GET_POWER = EVENT_ID.REQ_GET_POWER__EVENT,
        HDPLC_REQ_SET_POWER = EVENT_ID.REQ_SET_POWER__EVENT,
        HDPLC_REQ_SYSCMD = EVENT_ID.REQ_SYSTEMCMD__EVENT,
    }

    public enum HDPLCCmdEvents
    {
        EVT_REQ_GETAFC = EVENT_ID.REQ_AFC_GET_EVENT,
        EVT_REQ_SETAFC = EVENT_ID.REQ_AFC_SET_EVENT,
    }

    public enum HDPLCMngEventIDDef
    {
        REQ_TERM_GET_QOS = EVENT_ID.REQ_QOS_GET_PARAM_EVENT,
        REQ_TERM_SET_QOS = EVENT_ID.REQ_QOS_SET_PARAM_EVENT,
        REQ_TERM_DEL_QOS = EVENT_ID.REQ_QOS_DEL_PARAM_EVENT,
    }
}
