/*
 * Maps printer DTOs to domain entities and back, keeping the DTO's Id as the printer's external
 * identifier.
 */
using AutoMapper;
using EldeRex.Domain.Entities;
using EldeRex.Infrastructure.Api.Printing.Dtos;

namespace EldeRex.Infrastructure.Mapping;

public class PhysicalSecondaryPrinterProfile : Profile
{
    public PhysicalSecondaryPrinterProfile()
    {
        CreateMap<PhysicalSecondaryPrinterDto, PhysicalSecondaryPrinter>()
            .ForMember(dest => dest.PhysicalSecondaryPrinterId, mapping => mapping.MapFrom(src => src.Id))
            .ForMember(dest => dest.Id, mapping => mapping.MapFrom(_ => 0))
            .ReverseMap();
    }
}
