/*
 * EF Core context over Identity's tables for User plus the permission, banking, reconciliation and
 * lookup tables. Each DbSet property calls Set<T>() on every read, which returns the context's set
 * for that type. OnModelCreating lets Identity configure its tables first, then declares the keys
 * EF would not find by itself.
 */
using Domain.Application.Entities.Banking;
using Domain.Application.Entities.Reconciliation;
using Domain.Application.Entities.Users;
using Domain.External.Dtos.Bank;
using Domain.External.Dtos.Currency;
using Domain.External.Dtos.Transaction;
using Microsoft.AspNetCore.Identity.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;

namespace Infrastructure.Data;

public sealed class ApplicationDbContext(DbContextOptions<ApplicationDbContext> options)
    : IdentityDbContext<User>(options)
{
    /// <summary>
    /// Permission's key also follows convention, and UserPermission's Id does too, so
    /// UserPermission gets no HasKey line below.
    /// </summary>
    public DbSet<Permission> Permissions => Set<Permission>();
    public DbSet<UserPermission> UserPermissions => Set<UserPermission>();
    public DbSet<BankAccount> BankAccounts => Set<BankAccount>();
    public DbSet<BankStatement> BankStatements => Set<BankStatement>();
    public DbSet<ReconcilePeriod> ReconcilePeriods => Set<ReconcilePeriod>();
    public DbSet<TransactionDefinition> TransactionDefinitions => Set<TransactionDefinition>();

    // Lookup tables: each row is mapped straight to its DTO.
    public DbSet<CurrencyDto> Currencies => Set<CurrencyDto>();
    public DbSet<BankListDto> Banks => Set<BankListDto>();
    public DbSet<BankTypeListDto> BankTypes => Set<BankTypeListDto>();
    public DbSet<ElementCategoryListDto> ElementCategories => Set<ElementCategoryListDto>();
    public DbSet<TranactionTypeDto> TransactionTypes => Set<TranactionTypeDto>();

    protected override void OnModelCreating(ModelBuilder builder)
    {
        // Must run first: it maps the Identity tables and their keys, and without it the model for
        // User and roles is incomplete.
        base.OnModelCreating(builder);
        builder.Entity<Permission>().HasKey(p => p.PermissionId);
        // EF's convention finds only Id or type name plus Id, so AccountId on BankAccount, BSId,
        // PeriodId and TransID need naming. By convention these integer keys get store-generated
        // values, which lets CreateAsync fill in BSId.
        builder.Entity<BankAccount>().HasKey(a => a.AccountId);
        builder.Entity<BankStatement>().HasKey(s => s.BSId);
        builder.Entity<ReconcilePeriod>().HasKey(p => p.PeriodId);
        builder.Entity<TransactionDefinition>().HasKey(t => t.TransID);
        // CurrencyDto would need CurrencyDtoId by convention. BankCode and TypeCode are string
        // keys, which EF does not generate, so each row needs its code supplied.
        builder.Entity<CurrencyDto>().HasKey(c => c.CurrencyID);
        builder.Entity<BankListDto>().HasKey(b => b.BankCode);
        builder.Entity<BankTypeListDto>().HasKey(b => b.BankTypeId);
        builder.Entity<ElementCategoryListDto>().HasKey(e => e.ElementCategoryID);
        builder.Entity<TranactionTypeDto>().HasKey(t => t.TypeCode);
    }
}
