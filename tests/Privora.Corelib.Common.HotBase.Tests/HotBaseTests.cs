/*
 * Covers the HotBase types: history logging and cloning, lifetime tracking, object equality and
 * disposal, commands, exception reports, validators with their base rules, and equality across
 * subclasses. Each test builds its objects directly and checks only their observable results.
 */
using System;
using FluentValidation;
using Privora.Corelib.Common.Extensions;
using Privora.Corelib.Common.HotBase;
using Privora.Corelib.Common.HotBase.Validators;
using Xunit;

public class HotBaseTests
{
    [Fact]
    public void StateClonesHistoryLifetimeCommandsAndExceptionReport()
    {
        var logger = new HistoryLogger();
        logger.Log("first", HistoryLogLevel.Warning);
        var log = logger.GetLastHistory();
        var deep = log.DeepClone<HistoryLog>();
        // A deep clone equals the log even though its Id differs. A plain Clone shares the
        // CallerId object, while a deep clone copies it.
        Assert.Equal(log, deep);
        Assert.NotEqual(log.Id, deep.Id);
        Assert.Same(log.CallerId, log.Clone<HistoryLog>().CallerId);
        Assert.NotSame(log.CallerId, deep.CallerId);
        Assert.True(logger.CheckHistoryWith(new[] { deep }));
        Assert.Contains(log.GetState(), p => p.Name == "Message" && p.Value == "first");
        // An array value becomes each element followed by " | ", with null written as null.
        Assert.Equal("1 | null | ", new HotParam("x", new object[] { 1, null }).Value);

        var tracker = new HotLifeTracker(DateTime.Now.AddMinutes(-5));
        tracker.RegisterDeath();
        Assert.False(tracker.IsObjectAlive());
        // The tracker was created five minutes before the call, so its report states 5 minutes.
        Assert.Contains("AliveTime: 5 minutes", tracker.ToString());

        var model = new HotObject();
        var copy = model.DeepClone<HotObject>();
        Assert.Equal(model, copy);
        model.Dispose();
        Assert.True(model.Disposed);
        // Disposing one object leaves its deep copy alive, and the two no longer compare equal.
        Assert.True(copy.IsObjectAlive());
        Assert.NotEqual(model, copy);

        var sum = 0;
        var commands = new HotCommands();
        commands.RegisterCommand(new HotCommand<int>(x => sum += x, x => x > 0));
        // The predicate refuses 0, while Execute(2) runs the action once and adds 2 to sum.
        Assert.False(commands.CanExecute(0));
        commands.Execute(2);
        Assert.Equal(2, sum);

        var report = new InvalidOperationException("outer", new ArgumentException("inner")).GetString();
        // The report names the outer exception with a [1] marker and lists the inner message
        // indented by a tab.
        Assert.Contains("Exception: [System.InvalidOperationException] [1]", report);
        Assert.Contains("\tMessage: [inner]", report);
    }

    private class Account
    {
        public string Mail { get; set; }
        public string Name { get; set; }
        public int Count { get; set; }
        public string Text { get; set; } = "account";
        public override string ToString() => Text;
    }

    private class AccountValidator : ValidatorBase<Account>
    {
        public AccountValidator()
        {
            RuleFor(x => x.Mail).ShouldBeValidMailAddress();
            RuleFor(x => x.Name).NotEmptyString();
            RuleFor(x => x.Count).ShouldNotBeLessThanOrEqualsToZero();
        }
    }

    [Fact]
    public void Validators_ApplyTheirRulesAndTheBaseRules()
    {
        var validator = new AccountValidator();
        Assert.True(validator.Validate(new Account { Mail = "ann@example.org", Name = "Ann", Count = 1 }).IsValid);

        // Four errors: the display-name mail form, a whitespace name, a count of 0 and an empty
        // ToString result, the last coming from ValidatorBase's own rule.
        var result = validator.Validate(new Account { Mail = "Ann <ann@example.org>", Name = "  ", Count = 0, Text = "" });
        Assert.Equal(4, result.Errors.Count);
        Assert.Contains(result.Errors, x => x.ErrorMessage == "Name should not be null or whitespace.");
        Assert.Contains(result.Errors, x => x.ErrorMessage.StartsWith("'ToString' method should not return null or empty value"));
    }

    private class NamedService : HotService
    {
        public NamedService() : base("named") { }
    }

    [Fact]
    public void Equals_HoldsForSubclassesOfHotServiceAndHotObject()
    {
        var service = new NamedService();
        Assert.True(service.Equals(service));
        // Equality also needs the same type: a base HotService with the same name and a HotObject
        // with the same Id both compare unequal.
        Assert.False(service.Equals(new HotService("named")));

        var viewModel = new HotViewModel();
        Assert.True(viewModel.Equals(viewModel));
        Assert.False(viewModel.Equals(new HotObject(viewModel.Id)));
    }
}
