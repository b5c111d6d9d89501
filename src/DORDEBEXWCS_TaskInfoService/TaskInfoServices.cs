/*
 * Services for task history, outbound-order details and task execution details.
 * TaskExecuteDetailService reads the detail rows that TaskService writes when a task is created
 * and when its state or addresses change. GetDetailDatas pairs those rows with the task itself.
 */
using DORDEBEXWCS_Core;
using DORDEBEXWCS_ITaskInfoService;
using FennoFen.Models;

namespace DORDEBEXWCS_TaskInfoService
{
    public class Task_HtyService : ServiceBase<Dt_Task_hty>, ITask_HtyService
    {
        public Task_HtyService(IRepository<Dt_Task_hty> baseDal) : base(baseDal) { }
    }

    public class TaskCZDetailsService : ServiceBase<DtCZTaskDetails>, ITaskCZDetailsService
    {
        public TaskCZDetailsService(IRepository<DtCZTaskDetails> baseDal) : base(baseDal) { }
    }

    public class TaskExecuteDetailService : ServiceBase<Dt_TaskExecuteDetail>, ITaskExecuteDetailService
    {
        private readonly IRepository<Dt_Task> _taskRepository;
        private readonly IRepository<Dt_Task_hty> _taskHtyRepository;

        public TaskExecuteDetailService(IRepository<Dt_TaskExecuteDetail> baseDal, IRepository<Dt_Task> taskRepository, IRepository<Dt_Task_hty> taskHtyRepository) : base(baseDal)
        {
            _taskRepository = taskRepository;
            _taskHtyRepository = taskHtyRepository;
        }

        public WebResponseContent GetDetailInfo(int taskNum)
        {
            // An unknown task number gives an OK response with an empty list, not an error.
            return WebResponseContent.Instance.OK(data: BaseDal.QueryData(x => x.TaskNum == taskNum));
        }

        public WebResponseContent GetDetailDatas(int taskNum)
        {
            // A live task is used first. History is searched only when the live table has no
            // match, because TaskService moves finished and cancelled tasks into history.
            Dt_Task_hty task = _taskRepository.QueryFirst(x => x.TaskNum == taskNum) ?? _taskHtyRepository.QueryFirst(x => x.TaskNum == taskNum);
            if (task == null)
            {
                return WebResponseContent.Instance.Error($"未找到任务号为{taskNum}的任务");
            }
            // The task and its details are returned together in one object.
            return WebResponseContent.Instance.OK(data: new { task, details = BaseDal.QueryData(x => x.TaskNum == taskNum) });
        }
    }
}
