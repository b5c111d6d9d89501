/*
 * Core of TaskService, which the WMS and device halves build on. It assigns task numbers, derives
 * a task's state list and exception state from its type, and routes changes through UpdateTask,
 * NextState, FinishTask and MoveToHistory, each of which can add a Dt_TaskExecuteDetail row.
 * Operator actions find a task by task number through WithTask, or by primary key, and reuse these
 * helpers. MoveToHistory copies a task into Dt_Task_hty and then deletes it from the live table.
 */
using DORDEBEXWCS_Common.TaskEnum;
using DORDEBEXWCS_Core;
using DORDEBEXWCS_DTO;
using DORDEBEXWCS_ITaskInfoService;
using DORDEBEXWCS_QuartzJob.Service;
using FennoFen.Models;
using Newtonsoft.Json.Linq;

namespace DORDEBEXWCS_TaskInfoService
{
    /// <summary>
    /// 任务服务。任务规则：状态按任务类型的状态表依次流转（新建、执行中、完成），异常状态在流转之外；
    /// 每次状态或地址变化都记一条执行详情；完成或取消的任务移入历史表
    /// </summary>
    public partial class TaskService : ServiceBase<Dt_Task>, ITaskService
    {
        /// <summary>
        /// Static, so number assignment is serialized across all TaskService instances in this
        /// process.
        /// </summary>
        private static readonly object TaskNumLock = new object();
        private readonly IRepository<Dt_Task_hty> _taskHtyRepository;
        private readonly IRepository<Dt_TaskExecuteDetail> _detailRepository;
        private readonly IRepository<EquipmentStatus> _equipmentStatusRepository;
        private readonly IRepository<AGVStation> _agvStationRepository;
        private readonly IRepository<Dt_Stationinfo> _stationinfoRepository;
        private readonly DeviceInfoService _deviceInfoService;

        public TaskService(IRepository<Dt_Task> baseDal, IRepository<Dt_Task_hty> taskHtyRepository, IRepository<Dt_TaskExecuteDetail> detailRepository,
            IRepository<EquipmentStatus> equipmentStatusRepository, IRepository<AGVStation> agvStationRepository,
            IRepository<Dt_Stationinfo> stationinfoRepository, DeviceInfoService deviceInfoService) : base(baseDal)
        {
            _taskHtyRepository = taskHtyRepository;
            _detailRepository = detailRepository;
            _equipmentStatusRepository = equipmentStatusRepository;
            _agvStationRepository = agvStationRepository;
            _stationinfoRepository = stationinfoRepository;
            _deviceInfoService = deviceInfoService;
        }

        /// <summary>
        /// Any type not defined in TaskInboundTypeEnum is treated as outbound by StateList and
        /// ExceptionState.
        /// </summary>
        public static bool IsInbound(int taskType) => Enum.IsDefined(typeof(TaskInboundTypeEnum), taskType);

        public static bool IsKnownType(int taskType) => IsInbound(taskType)
            || Enum.IsDefined(typeof(TaskOutboundTypeEnum), taskType) || Enum.IsDefined(typeof(TaskRelocationTypeEnum), taskType);

        /// <summary>
        /// 任务类型对应的状态表，按声明顺序流转，异常状态除外；移库按出库状态
        /// </summary>
        public static List<int> StateList(int taskType) => IsInbound(taskType)
            ? new List<int> { (int)TaskInStatusEnum.InNew, (int)TaskInStatusEnum.InExecuting, (int)TaskInStatusEnum.InFinish }
            : new List<int> { (int)TaskOutStatusEnum.OutNew, (int)TaskOutStatusEnum.OutExecuting, (int)TaskOutStatusEnum.OutFinish };

        /// <summary>
        /// The exception state is not in StateList, so IndexOf returns -1 for it.
        /// </summary>
        public static int ExceptionState(int taskType) => IsInbound(taskType) ? (int)TaskInStatusEnum.InException : (int)TaskOutStatusEnum.OutException;

        /// <summary>
        /// 新建任务：新任务号，类型的第一个状态，一条执行详情
        /// </summary>
        public override WebResponseContent AddData(Dt_Task task)
        {
            // Unknown types are refused before any number is taken.
            if (!IsKnownType(task.TaskType))
            {
                return WebResponseContent.Instance.Error($"未知的任务类型{task.TaskType}");
            }
            lock (TaskNumLock)
            {
                // The new number is the largest task number across the live and history tables
                // plus one, so numbers of moved tasks are not given out again, and empty tables
                // start at 1. Example: live maximum 15 and history maximum 20 give 21.
                task.TaskNum = BaseDal.QueryData().Select(x => x.TaskNum).Concat(_taskHtyRepository.QueryData().Select(x => x.TaskNum)).DefaultIfEmpty(0).Max() + 1;
                task.TaskState = StateList(task.TaskType)[0];
                // A missing current or next address defaults to the source or target address.
                task.CurrentAddress = string.IsNullOrEmpty(task.CurrentAddress) ? task.SourceAddress : task.CurrentAddress;
                task.NextAddress = string.IsNullOrEmpty(task.NextAddress) ? task.TargetAddress : task.NextAddress;
                // Null text fields become empty strings before the insert.
                task.Roadway ??= "";
                task.WMStaskid ??= "";
                task.deviceuuid ??= "";
                // The insert stays inside the lock so no other call in this process can compute
                // the same number before this one is stored.
                var content = base.AddData(task);
                if (content.Status)
                {
                    // The creation detail is written only after a successful insert.
                    AddDetail(task, "任务新建", false);
                }
                return content;
            }
        }

        /// <summary>
        /// 操作员经共用路由修改任务
        /// </summary>
        public override WebResponseContent UpdateData(Dt_Task task) => UpdateTask(task, "人工修改任务", true);

        /// <summary>
        /// 保存任务，状态或地址有变化时记一条执行详情
        /// </summary>
        protected WebResponseContent UpdateTask(Dt_Task task, string description, bool isManual)
        {
            // The stored row is read before saving so state and addresses can be compared; a
            // change to other fields alone writes no detail. When no stored row exists, a detail
            // is written after any successful save.
            var old = BaseDal.QueryById(task.TaskId);
            var content = base.UpdateData(task);
            if (content.Status && (old == null || old.TaskState != task.TaskState || old.CurrentAddress != task.CurrentAddress || old.NextAddress != task.NextAddress))
            {
                AddDetail(task, description, isManual);
            }
            return content;
        }

        protected void AddDetail(Dt_Task task, string description, bool isManual)
        {
            // Records a snapshot of the task as it is now; IsNormal is false only in the exception
            // state.
            _detailRepository.AddData(new Dt_TaskExecuteDetail
            {
                TaskId = task.TaskId,
                TaskNum = task.TaskNum,
                TaskState = task.TaskState,
                CurrentAddress = task.CurrentAddress,
                NextAddress = task.NextAddress,
                IsManual = isManual,
                IsNormal = task.TaskState != ExceptionState(task.TaskType),
                Description = description,
                Creater = Operator
            });
        }

        /// <summary>
        /// 完成：置为状态表的最后一个状态，移入历史
        /// </summary>
        protected WebResponseContent FinishTask(Dt_Task task, string description, bool isManual)
        {
            // Whatever the current state, including the exception state, it is replaced with the
            // last state.
            task.TaskState = StateList(task.TaskType).Last();
            return MoveToHistory(task, description, isManual);
        }

        /// <summary>
        /// 移入历史表（任务号、最后状态与地址随行），并从任务表删除
        /// </summary>
        protected WebResponseContent MoveToHistory(Dt_Task task, string description, bool isManual)
        {
            // The detail is written first, so the last detail shows the final state and addresses.
            AddDetail(task, description, isManual);
            // A JSON round trip copies every property whose name also exists on Dt_Task_hty.
            var history = JObject.FromObject(task).ToObject<Dt_Task_hty>();
            history.Modifier = Operator;
            history.ModifyDate = DateTime.Now;
            _taskHtyRepository.AddData(history);
            BaseDal.DeleteData(task.TaskId);
            return WebResponseContent.Instance.OK(description, history);
        }

        protected Dt_Task GetTask(int taskNum) => BaseDal.QueryFirst(x => x.TaskNum == taskNum);

        private WebResponseContent WithTask(int taskNum, Func<Dt_Task, WebResponseContent> action)
        {
            var task = GetTask(taskNum);
            // Gives one shared not-found error to every action that works by task number.
            return task == null ? WebResponseContent.Instance.Error($"未找到任务号为{taskNum}的任务") : action(task);
        }

        public WebResponseContent UpdateTaskExceptionMessage(int taskNum, string message) => WithTask(taskNum, task =>
        {
            task.ExceptionMessage = message;
            return UpdateTask(task, "修改异常信息", true);
        });

        public WebResponseContent NextStepeXecuted(int taskNum) => WithTask(taskNum, task => NextState(task, "人工跳至下一步", true));

        /// <summary>
        /// 进入状态表的下一个状态；到达最后一个状态即完成，移入历史
        /// </summary>
        protected WebResponseContent NextState(Dt_Task task, string description, bool isManual)
        {
            var states = StateList(task.TaskType);
            // IndexOf returns -1 for the exception state or any other state outside the list.
            int index = states.IndexOf(task.TaskState);
            if (index < 0 || index == states.Count - 1)
            {
                return WebResponseContent.Instance.Error($"任务{task.TaskNum}当前状态{task.TaskState}没有下一状态");
            }
            task.TaskState = states[index + 1];
            // Example: in a list of three states, moving from index 1 to index 2 reaches the last
            // state, so the task goes to history with the finishing suffix added to the
            // description; other steps only save the task.
            return index + 1 == states.Count - 1 ? MoveToHistory(task, description + "，任务完成", isManual) : UpdateTask(task, description, isManual);
        }

        public WebResponseContent RollbackTaskStatusToLast(int taskNum) => WithTask(taskNum, task =>
        {
            var states = StateList(task.TaskType);
            int index = states.IndexOf(task.TaskState);
            // The first state (index 0) and the exception state (-1) have no previous state.
            if (index <= 0)
            {
                return WebResponseContent.Instance.Error($"任务{taskNum}当前状态{task.TaskState}没有上一状态");
            }
            task.TaskState = states[index - 1];
            return UpdateTask(task, "人工回退到上一状态", true);
        });

        public WebResponseContent TaskStatusRecovery(int taskNum) => WithTask(taskNum, task =>
        {
            int exceptionState = ExceptionState(task.TaskType);
            if (task.TaskState != exceptionState)
            {
                return WebResponseContent.Instance.Error($"任务{taskNum}不在异常状态");
            }
            // The last returned detail whose state is not the exception state gives the state to
            // restore; without one, the task goes back to its first state.
            var before = _detailRepository.QueryData(x => x.TaskNum == taskNum && x.TaskState != exceptionState).LastOrDefault();
            task.TaskState = before?.TaskState ?? StateList(task.TaskType)[0];
            return UpdateTask(task, "人工恢复异常前状态", true);
        });

        /// <summary>
        /// A null DTO makes this look up task number 0.
        /// </summary>
        public WebResponseContent AbnormalComplete(AbnormalCompleteDTO completeDTO) => WithTask(completeDTO?.TaskNum ?? 0, task =>
        {
            task.ExceptionMessage = completeDTO.Message;
            return FinishTask(task, "异常完成", true);
        });

        public WebResponseContent CompletedManually(int id, int isManual)
        {
            // Looks the task up by primary key, not by task number.
            var task = BaseDal.QueryById(id);
            if (task == null)
            {
                return WebResponseContent.Instance.Error($"未找到主键为{id}的任务");
            }
            // isManual 1 marks the detail as manual; any other value records it as not manual.
            return FinishTask(task, "手动完成", isManual == 1);
        }

        /// <summary>
        /// Cancelling keeps the current state and moves the task to history as it is.
        /// </summary>
        public WebResponseContent MHWCSTaskCancel(int taskNum) => WithTask(taskNum, task => MoveToHistory(task, "任务取消", true));
    }
}
