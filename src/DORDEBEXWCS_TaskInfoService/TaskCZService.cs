/*
 * Manages outbound orders (DtCZTask) and turns them into transport tasks through
 * ITaskService.AddData. AddTaskCZAsync stores an order and its detail lines. OutBoundTask and
 * OutBoundTasks find an order by the Id field of a form row and create an Outbound task from that
 * row's pallet and source with the order's target. They then set the order's Status to 1 so the
 * order cannot be issued a second time. EmptyTask creates an OutEmpty task without any order.
 */
using DORDEBEXWCS_Common.TaskEnum;
using DORDEBEXWCS_Core;
using DORDEBEXWCS_Core.Helper;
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

        public Task<WebResponseContent> AddTaskCZAsync(CZTaskDto czTaskDto)
        {
            // A null DTO, null details or zero lines are refused before anything is written.
            if (czTaskDto?.Details == null || czTaskDto.Details.Count == 0)
            {
                return Task.FromResult(WebResponseContent.Instance.Error("出库单没有明细"));
            }
            var order = new DtCZTask { OrderNo = czTaskDto.OrderNo, TargetAddress = czTaskDto.TargetAddress };
            // order.Id is used afterwards to link the detail rows, so the insert has to fill it
            // in.
            var content = AddData(order);
            if (!content.Status)
            {
                return Task.FromResult(content);
            }
            foreach (var line in czTaskDto.Details)
            {
                // One detail row is added per line, stamped with the current Operator.
                _detailsRepository.AddData(new DtCZTaskDetails { CZTaskId = order.Id, ProductCode = line.ProductCode, Number = line.Number, Creater = Operator });
            }
            return Task.FromResult(WebResponseContent.Instance.OK("添加成功", order.Id));
        }

        /// <summary>
        /// The target comes from the TargetAddress key of the same MainData row; a missing key
        /// gives a null target.
        /// </summary>
        public Task<WebResponseContent> EmptyTask(SaveModel saveModel) =>
            Task.FromResult(AddTask(TaskOutboundTypeEnum.OutEmpty, saveModel?.MainData, saveModel?.MainData?.GetValueOrDefault("TargetAddress")?.ToString()));

        public Task<WebResponseContent> OutBoundTask(SaveModel saveModel) => Task.FromResult(OutBound(saveModel?.MainData));

        public Task<WebResponseContent> OutBoundTasks(SaveModel saveModel)
        {
            // A null model or a null detail list counts as zero rows.
            var rows = saveModel?.DetailData ?? new List<Dictionary<string, object>>();
            var refused = new List<object>();
            // Each row is handled on its own, so a refused row does not stop the rest, and Row is
            // counted from 1. Example: with 3 rows where the second order already has a task, the
            // result is Made 2 and one refused entry with Row 2. The response is OK even when
            // every row is refused.
            for (int i = 0; i < rows.Count; i++)
            {
                var content = OutBound(rows[i]);
                if (!content.Status)
                {
                    refused.Add(new { Row = i + 1, content.Message });
                }
            }
            int made = rows.Count - refused.Count;
            return Task.FromResult(WebResponseContent.Instance.OK($"生成{made}个任务", new { Made = made, Refused = refused }));
        }

        private WebResponseContent OutBound(Dictionary<string, object> data)
        {
            var order = BaseDal.QueryById(data?.GetValueOrDefault("Id").ObjToInt());
            if (order == null)
            {
                return WebResponseContent.Instance.Error("出库单不存在");
            }
            // Status 1 marks an order that has already produced a task.
            if (order.Status == 1)
            {
                return WebResponseContent.Instance.Error($"出库单{order.OrderNo}已生成任务");
            }
            var content = AddTask(TaskOutboundTypeEnum.Outbound, data, order.TargetAddress);
            // The order is marked only after the task insert succeeds, so a failed insert leaves
            // the order ready to try again.
            if (content.Status)
            {
                order.Status = 1;
                UpdateData(order);
            }
            return content;
        }

        /// <summary>
        /// Only the type, pallet, source and target are set here; TaskService.AddData fills in the
        /// task number, the state and the current and next addresses. A missing key gives a null
        /// value.
        /// </summary>
        private WebResponseContent AddTask(TaskOutboundTypeEnum type, Dictionary<string, object> data, string targetAddress) => _taskService.AddData(new Dt_Task
        {
            TaskType = (int)type,
            PalletCode = data?.GetValueOrDefault("PalletCode")?.ToString(),
            SourceAddress = data?.GetValueOrDefault("SourceAddress")?.ToString(),
            TargetAddress = targetAddress
        });
    }
}
