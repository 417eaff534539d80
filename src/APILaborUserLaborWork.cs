/// <summary>
/// labor/user_labor_work 酒場で勤務中のバイト。Main handles its answer by rebuilding the work slots
/// from APILaborWorkerInfoAll; no line of the game sends it (the slots come from
/// APILaborWorkerInfoAll), so it has no request of its own.
/// </summary>
public class APILaborUserLaborWork : APIBase
{
}
