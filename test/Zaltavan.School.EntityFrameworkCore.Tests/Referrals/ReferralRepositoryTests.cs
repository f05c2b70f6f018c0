/*
 * Exercises IReferralRepository, IReferralSettlementRepository and
 * IReferralSettlementNoteRepository, each of which returns a row paired with its parent. A stored
 * id that matches no parent row leaves the parent null, and an unknown id returns null. The list
 * and count queries share their filters: creation time, payment state, partial note text,
 * inclusive numeric ranges and related ids, where whitespace text or Guid.Empty means no filter.
 * Blank sorting falls back to a default order, and sorting, including on a joined column, comes
 * before paging.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xunit;
using Zaltavan.School.Students;

namespace Zaltavan.School.Referrals;

public class ReferralRepositoryTests : SchoolTestBase
{
    [Fact]
    public async Task Referral_queries_read_the_stamped_creation_time_and_carry_the_student()
    {
        var repository = GetRequiredService<IReferralRepository>();
        var student = await AddAsync(new Student { Name = "Ann" });
        var early = await AddAsync(new Referral { KeyResult = "early", StudentId = student.Id });
        // The pauses on either side of since put it strictly between the two creation times
        // stamped on add, so each time range below keeps exactly one referral.
        await Task.Delay(50);
        var since = DateTime.Now;
        await Task.Delay(50);
        // This StudentId matches no student, so the lookup below still finds the referral, but
        // with a null Student.
        var late = await AddAsync(new Referral { KeyResult = "late", StudentId = Guid.NewGuid() });

        var found = await repository.GetWithNavigationPropertiesAsync(early.Id);
        Assert.Equal((early.Id, student.Id), (found.Referral.Id, found.Student.Id));
        Assert.Null((await repository.GetWithNavigationPropertiesAsync(late.Id)).Student);
        Assert.Null(await repository.GetWithNavigationPropertiesAsync(Guid.NewGuid()));
        Assert.Equal(late.Id, Assert.Single(await repository.GetListWithNavigationPropertiesAsync(creationTimeMin: since)).Referral.Id);
        // creationTimeMax keeps only the referral created before since, the mirror of
        // creationTimeMin above.
        Assert.Equal(early.Id, Assert.Single(await repository.GetListAsync(creationTimeMax: since)).Id);
        Assert.Equal(1, await repository.GetCountAsync(creationTimeMin: since));
        Assert.Equal(1, await repository.GetCountAsync(creationTimeMax: since));
    }

    [Fact]
    public async Task ReferralSettlement_queries_filter_on_payment_state_and_carry_the_referral()
    {
        var repository = GetRequiredService<IReferralSettlementRepository>();
        var referral = await AddAsync(new Referral { KeyResult = "k" });
        var paid = await AddAsync(new ReferralSettlement { SettlementNumber = "1", PaymentState = PaymentStatus.Paid, ReferralId = referral.Id });
        // The orphan keeps the default PaymentState, which the Paid filter below leaves out, and a
        // ReferralId with no referral row.
        var orphan = await AddAsync(new ReferralSettlement { SettlementNumber = "2", ReferralId = Guid.NewGuid() });

        var found = await repository.GetWithNavigationPropertiesAsync(paid.Id);
        Assert.Equal((paid.Id, referral.Id), (found.ReferralSettlement.Id, found.Referral.Id));
        Assert.Null((await repository.GetWithNavigationPropertiesAsync(orphan.Id)).Referral);
        Assert.Null(await repository.GetWithNavigationPropertiesAsync(Guid.NewGuid()));
        Assert.Equal(paid.Id, Assert.Single(await repository.GetListWithNavigationPropertiesAsync(paymentState: PaymentStatus.Paid)).ReferralSettlement.Id);
        Assert.Equal(paid.Id, Assert.Single(await repository.GetListAsync(paymentState: PaymentStatus.Paid)).Id);
        Assert.Equal(1, await repository.GetCountAsync(paymentState: PaymentStatus.Paid));
    }

    [Fact]
    public async Task ReferralSettlementNote_queries_filter_on_note_and_carry_the_settlement()
    {
        var repository = GetRequiredService<IReferralSettlementNoteRepository>();
        var settlement = await AddAsync(new ReferralSettlement { SettlementNumber = "1" });
        var note = await AddAsync(new ReferralSettlementNote { Note = "called back", ReferralSettlementId = settlement.Id });
        await AddAsync(new ReferralSettlementNote { Note = "paid", ReferralSettlementId = settlement.Id });

        var found = await repository.GetWithNavigationPropertiesAsync(note.Id);
        Assert.Equal((note.Id, settlement.Id), (found.ReferralSettlementNote.Id, found.ReferralSettlement.Id));
        Assert.Null(await repository.GetWithNavigationPropertiesAsync(Guid.NewGuid()));
        // The filter "call" matches "called back" but not "paid", so a partial note value is
        // enough.
        Assert.Equal(note.Id, Assert.Single(await repository.GetListWithNavigationPropertiesAsync(note: "call")).ReferralSettlementNote.Id);
        Assert.Equal(note.Id, Assert.Single(await repository.GetListAsync(note: "call")).Id);
        Assert.Equal(1, await repository.GetCountAsync(note: "call"));
    }

    [Fact]
    public async Task Related_id_filters_keep_that_id_and_blank_text_or_guid_empty_keep_all()
    {
        var ann = await AddAsync(new Student { Name = "Ann" });
        var user = Guid.NewGuid();
        var category = await AddAsync(new ReferralCategory { Name = "Friends" });
        // The user id is a fresh Guid with no user row, and the appUserId filter below still finds
        // the referral by the stored id alone.
        var annReferral = await AddAsync(new Referral { KeyResult = "a", StudentId = ann.Id, AppUserId = user, ReferralCategoryId = category.Id });
        var other = await AddAsync(new Referral { KeyResult = "b" });
        var referrals = GetRequiredService<IReferralRepository>();
        Assert.Equal(annReferral.Id, Assert.Single(await referrals.GetListWithNavigationPropertiesAsync(studentId: ann.Id)).Referral.Id);
        Assert.Equal(1, await referrals.GetCountAsync(appUserId: user));
        Assert.Equal(annReferral.Id, Assert.Single(await referrals.GetListWithNavigationPropertiesAsync(referralCategoryId: category.Id)).Referral.Id);
        Assert.Equal(1, await referrals.GetCountAsync(referralCategoryId: category.Id));
        Assert.Equal(category.Id, (await referrals.GetWithNavigationPropertiesAsync(annReferral.Id)).ReferralCategory.Id);
        Assert.Null((await referrals.GetWithNavigationPropertiesAsync(other.Id)).ReferralCategory);
        // Whitespace filterText and Guid.Empty for each id all count as no filter, so both
        // referrals are counted.
        Assert.Equal(2, await referrals.GetCountAsync(filterText: " ", studentId: Guid.Empty, appUserId: Guid.Empty, referralCategoryId: Guid.Empty));

        var settlement = await AddAsync(new ReferralSettlement { SettlementNumber = "1", ReferralId = annReferral.Id });
        await AddAsync(new ReferralSettlement { SettlementNumber = "2", ReferralId = other.Id });
        var settlements = GetRequiredService<IReferralSettlementRepository>();
        Assert.Equal(settlement.Id, Assert.Single(await settlements.GetListWithNavigationPropertiesAsync(referralId: annReferral.Id)).ReferralSettlement.Id);
        Assert.Equal(2, await settlements.GetCountAsync(filterText: " ", referralId: Guid.Empty));

        // This third settlement has no referral and serves only as the parent of the second note,
        // so the note filter must tell two settlements apart.
        var otherSettlement = await AddAsync(new ReferralSettlement { SettlementNumber = "3" });
        var note = await AddAsync(new ReferralSettlementNote { Note = "x", ReferralSettlementId = settlement.Id });
        await AddAsync(new ReferralSettlementNote { Note = "y", ReferralSettlementId = otherSettlement.Id });
        var notes = GetRequiredService<IReferralSettlementNoteRepository>();
        Assert.Equal(note.Id, Assert.Single(await notes.GetListWithNavigationPropertiesAsync(referralSettlementId: settlement.Id)).ReferralSettlementNote.Id);
        Assert.Equal(2, await notes.GetCountAsync(filterText: " ", referralSettlementId: Guid.Empty));
    }

    [Fact]
    public async Task Ranges_keep_both_ends()
    {
        foreach (var value in new[] { 1, 2, 3 })
        {
            // Points come out as 1.5, 2.5 and 3.5 for the progress values 1, 2 and 3.
            await AddAsync(new Referral { KeyResult = "k" + value, ProgressCurrentValue = value, Point = value + 0.5 });
        }

        var referrals = GetRequiredService<IReferralRepository>();
        // Min 1 and max 2 keep k1 and k2, so both bounds are inclusive; likewise min 2 and max 3
        // keep k2 and k3, and points 1.5 to 2.5 keep k1 and k2.
        Assert.Equal(new[] { "k1", "k2" }, (await referrals.GetListAsync(progressCurrentValueMin: 1, progressCurrentValueMax: 2)).Select(r => r.KeyResult));
        Assert.Equal(2, await referrals.GetCountAsync(progressCurrentValueMin: 2, progressCurrentValueMax: 3));
        Assert.Equal(2, await referrals.GetCountAsync(pointMin: 1.5, pointMax: 2.5));
    }

    [Fact]
    public async Task Sorting_defaults_when_blank_reaches_the_referral_and_pages_after_sorting()
    {
        // Settlement numbers go in as S-2, S-3, S-1 against key results c, a, b, so neither sort
        // order below matches insertion order.
        foreach (var (number, keyResult) in new[] { ("S-2", "c"), ("S-3", "a"), ("S-1", "b") })
        {
            var referral = await AddAsync(new Referral { KeyResult = keyResult });
            await AddAsync(new ReferralSettlement { SettlementNumber = number, ReferralId = referral.Id });
        }

        var repository = GetRequiredService<IReferralSettlementRepository>();
        // Blank sorting and no sorting both give settlement numbers in ascending order, the
        // default order.
        Assert.Equal(new[] { "S-1", "S-2", "S-3" }, (await repository.GetListWithNavigationPropertiesAsync(sorting: " ")).Select(e => e.ReferralSettlement.SettlementNumber));
        Assert.Equal(new[] { "S-1", "S-2", "S-3" }, (await repository.GetListAsync()).Select(e => e.SettlementNumber));
        // Key result descending gives c, b, a, that is S-2, S-1, S-3; skipping one and taking one
        // leaves the settlement whose referral has b.
        Assert.Equal("b", Assert.Single(await repository.GetListWithNavigationPropertiesAsync(sorting: "Referral.KeyResult desc", skipCount: 1, maxResultCount: 1)).Referral.KeyResult);
        // Settlement number descending gives S-3, S-2, S-1, and the second of these is S-2.
        Assert.Equal("S-2", Assert.Single(await repository.GetListAsync(sorting: "SettlementNumber desc", skipCount: 1, maxResultCount: 1)).SettlementNumber);
    }
}
