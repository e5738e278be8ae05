/*
 * Registers an AutoMapper map between TemplatePrinterCategoryDto and TemplatePrinterCategory in
 * both directions, matching members by name.
 */
using EldeRex.Domain.Entities;
using EldeRex.Infrastructure.Api.Template.Dtos;
using AutoMapper;

namespace EldeRex.Infrastructure.Mapping
{
    public class TemplatePrinterCategoryProfile : Profile
    {
        public TemplatePrinterCategoryProfile()
        {
            CreateMap<TemplatePrinterCategoryDto, TemplatePrinterCategory>().ReverseMap();
        }
    }
}
