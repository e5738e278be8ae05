/*
 * Registers AutoMapper maps for branches: BranchDto to Branch both ways, and Branch to
 * DecryptedBranchModel, whose BranchId DecryptIntMemberResolver fills from EncryptedBranchId.
 */
using AutoMapper;
using EldeRex.Domain.Entities;
using EldeRex.Infrastructure.Api.Branch.Dtos;
using EldeRex.Infrastructure.Mapping.Resolvers;
using EldeRex.Infrastructure.ViewModel.Branch;

namespace EldeRex.Infrastructure.Mapping;
public class BranchProfile : Profile
{
    public BranchProfile()
    {
        CreateMap<BranchDto, Branch>()
            .ReverseMap();

        CreateMap<Branch, DecryptedBranchModel>()
            .ForMember(d => d.BranchId, m => m
                .MapFrom<DecryptIntMemberResolver<Branch, DecryptedBranchModel>, string>(s => s.EncryptedBranchId!))
            .ReverseMap();
    }
}
