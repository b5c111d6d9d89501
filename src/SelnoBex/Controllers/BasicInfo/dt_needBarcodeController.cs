/*
 * Ties the dt_needBarcode model to its service through the generic API base controller. All of its
 * actions come from that base class, since nothing is added here.
 */
using Microsoft.AspNetCore.Mvc;
using DORDEBEXWCS_BasicInfoService;
using DORDEBEXWCS_Core.BaseController;
using FennoFen.Models;

namespace SelnoBex.Controllers.BasicInfo
{
    [Route("api/[controller]")]
    [ApiController]
    public class dt_needBarcodeController : ApiBaseController<Idt_needBarcodeService, dt_needBarcode>
    {
        public dt_needBarcodeController(Idt_needBarcodeService service) : base(service)
        {
        }
    }
}
