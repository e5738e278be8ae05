/*
 * Registers AutoMapper maps between tenant and tenant-device DTOs and entities. It also registers
 * maps that fill decrypted models by passing encrypted string members through the decrypt
 * resolvers, while all other members match by name.
 */
using AutoMapper;
using EldeRex.Domain.Entities;
using EldeRex.Infrastructure.Api.Tenant.Dtos;
using EldeRex.Infrastructure.Mapping.Resolvers;
using EldeRex.Infrastructure.ViewModel.Tenant;
using EldeRex.Service.Contract.Common;

namespace EldeRex.Infrastructure.Mapping
{
    public class TenantProfile : Profile
    {
        public TenantProfile()
        {
            CreateMap<TenantDto, Tenant>()
                .ReverseMap();
            CreateMap<TenantDeviceDto, TenantDevice>()
                .ReverseMap();
            // BranchId and TenantId come from decrypting EncryptedBranchId and EncryptedCompanyId;
            // each becomes 0 when its source is blank or does not decrypt to a number.
            CreateMap<TenantDto, TenantBranchModel>()
                .ForMember(d => d.BranchId, m => m.MapFrom<DecryptIntMemberResolver<TenantDto, TenantBranchModel>, string>(s => s.EncryptedBranchId))
                .ForMember(d => d.TenantId, m => m.MapFrom<DecryptIntMemberResolver<TenantDto, TenantBranchModel>, string>(s => s.EncryptedCompanyId))
                .ReverseMap();
            // CompanyId is parsed to an int after decryption, while the connection string and host
            // IP stay text and become null when their encrypted source is blank.
            CreateMap<Tenant, DecryptedTenantModel>()
                .ForMember(d => d.CompanyId, m => m.MapFrom<DecryptIntMemberResolver<Tenant, DecryptedTenantModel>, string>(s => s.EncryptedCompanyId))
                .ForMember(d => d.LanleriaConnectionString, m => m.MapFrom<DecryptStringMemberResolver<Tenant, DecryptedTenantModel>, string>(s => s.EncryptedLanleriaConnectionString))
                .ForMember(d => d.FirstHostIP, m => m.MapFrom<DecryptStringMemberResolver<Tenant, DecryptedTenantModel>, string>(s => s.EncryptedFirstHostIP))
                .ReverseMap();
        }
    }
}
