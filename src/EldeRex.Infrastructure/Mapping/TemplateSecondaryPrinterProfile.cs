/*
 * Registers an AutoMapper map between TemplateSecondaryPrinterDto and TemplateSecondaryPrinter in
 * both directions, matching members by name.
 */
using EldeRex.Domain.Entities;
using EldeRex.Infrastructure.Api.Template.Dtos;
using AutoMapper;

namespace EldeRex.Infrastructure.Mapping
{
    public class TemplateSecondaryPrinterProfile : Profile
    {
        public TemplateSecondaryPrinterProfile()
        {
            CreateMap<TemplateSecondaryPrinterDto,TemplateSecondaryPrinter> ().ReverseMap();
        }
    }
}
