/*
 * Registers a two-way AutoMapper map between BranchTemplateDto and the BranchTemplate entity.
 */
using AutoMapper;
using EldeRex.Domain.Entities;
using EldeRex.Infrastructure.Api.Template.Dtos;

namespace EldeRex.Infrastructure.Mapping;
public class BranchTemplateProfile : Profile
{
    public BranchTemplateProfile()
    {
        CreateMap<BranchTemplateDto, BranchTemplate>()
            .ReverseMap();
    }
}
