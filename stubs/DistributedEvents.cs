// Stand-in for Volo.Abp.EntityFrameworkCore.DistributedEvents (not served here): the event inbox
// and outbox record types, mapped to {prefix}EventInbox and {prefix}EventOutbox. No file shows
// their other columns, so the records hold only their key.
using System;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Data;
using Volo.Abp.Domain.Entities;

namespace Volo.Abp.EntityFrameworkCore.DistributedEvents;

public class IncomingEventRecord : Entity<Guid>
{
}

public class OutgoingEventRecord : Entity<Guid>
{
}

public interface IHasEventInbox
{
    DbSet<IncomingEventRecord> IncomingEvents { get; set; }
}

public interface IHasEventOutbox
{
    DbSet<OutgoingEventRecord> OutgoingEvents { get; set; }
}

public static class EventInboxOutboxModelBuilderExtensions
{
    public static void ConfigureEventInbox(this ModelBuilder builder)
    {
        builder.Entity<IncomingEventRecord>(b => b.ToTable(AbpCommonDbProperties.DbTablePrefix + "EventInbox"));
    }

    public static void ConfigureEventOutbox(this ModelBuilder builder)
    {
        builder.Entity<OutgoingEventRecord>(b => b.ToTable(AbpCommonDbProperties.DbTablePrefix + "EventOutbox"));
    }
}
