using DORDEBEXWCS_Core;
using DORDEBEXWCS_DTO.TaskInfo;
using DORDEBEXWCS_ITaskInfoService;
using FennoFen.Models;

namespace DORDEBEXWCS_TaskInfoService
{
    public class TaskCZService : ServiceBase<DtCZTask>, ITaskCZService
    {
        private readonly IRepository<DtCZTaskDetails> _detailsRepository;
        private readonly ITaskService _taskService;

        public TaskCZService(IRepository<DtCZTask> baseDal, IRepository<DtCZTaskDetails> detailsRepository, ITaskService taskService) : base(baseDal)
        {
            _detailsRepository = detailsRepository;
            _taskService = taskService;
        }

        public Task<WebResponseContent> AddTaskCZAsync(CZTaskDto czTaskDto) => throw new NotImplementedException();
        public Task<WebResponseContent> EmptyTask(SaveModel saveModel) => throw new NotImplementedException();
        public Task<WebResponseContent> OutBoundTask(SaveModel saveModel) => throw new NotImplementedException();
        public Task<WebResponseContent> OutBoundTasks(SaveModel saveModel) => throw new NotImplementedException();
    }
}
