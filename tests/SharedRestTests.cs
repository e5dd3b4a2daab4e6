/*
 * Tests the shared REST pieces on their own: the auth filter's token hand-over, the fail-over
 * filter with its handler chain, the filter system's order, and the command pipeline's sequencing
 * and busy state. NewPipeline clears the static container and registers one pipeline, so
 * RecordingCommand, which looks the pipeline up there, reports to the same one the test inspects.
 */
namespace Prilaza.Tests
{
    using System.Collections.Generic;
    using Evmefen.Shared.Command;
    using Evmefen.Shared.FailOver;
    using Evmefen.Shared.InversionOfControl;
    using Evmefen.Shared.Rest;
    using Evmefen.Shared.Rest.Filter;
    using Evmefen.Shared.Rest.FilterSystem;
    using Xunit;

    public class SharedRestTests
    {
        /// <summary>
        /// Logs its name when executed. If finishesAtOnce is set it calls CommandDone itself;
        /// otherwise it stays running until the test calls CommandDone, like a command waiting for
        /// a server answer.
        /// </summary>
        private class RecordingCommand : ICommand
        {
            private readonly List<string> log;
            private readonly string name;
            private readonly bool finishesAtOnce;

            public RecordingCommand(List<string> log, string name, bool finishesAtOnce, bool isBlocking = false)
            {
                this.log = log;
                this.name = name;
                this.finishesAtOnce = finishesAtOnce;
                IsBlocking = isBlocking;
            }

            public bool IsAllowedToExecute => true;
            public bool IsBlocking { get; }
            public void AddedToPipeline() { }

            public void Execute()
            {
                log.Add(name);
                if (finishesAtOnce)
                {
                    IoC.Get<ICommandPipeline>().CommandDone();
                }
            }
        }

        private class RecordingFilter : IRequestFilter
        {
            private readonly List<string> log;
            private readonly string name;

            public RecordingFilter(List<string> log, string name) { this.log = log; this.name = name; }

            public IRequest FilterRequest(IRequest request) { log.Add(name + " request"); return request; }

            public IResponse FilterResponse(IResponse response) { log.Add(name + " response"); return response; }
        }

        /// <summary>
        /// Logs its name with the response's status code; returning true stops the chain at this
        /// handler.
        /// </summary>
        private class RecordingHandler : FailOverHandler
        {
            private readonly List<string> log;
            private readonly string name;
            private readonly bool stopsChain;

            public RecordingHandler(List<string> log, string name, bool stopsChain) { this.log = log; this.name = name; this.stopsChain = stopsChain; }

            public override bool Execute(IResponse response) { log.Add(name + " " + response.HttpCode); return stopsChain; }
        }

        private static CommandPipeline NewPipeline()
        {
            IoC.Clear();
            var pipeline = new CommandPipeline();
            IoC.Add<ICommandPipeline>(() => pipeline, IoCLifespan.Singleton);
            return pipeline;
        }

        [Fact]
        public void AuthFilter_KeepsTheTokenOfAResponsesHeaders_AndPutsItOnTheNextRequest()
        {
            var filter = new AuthFilter();
            var response = new Response<string> { HttpCode = 200 };
            // The token arrives under "authorization" and is expected on the next request under
            // "Authorization", with the user id copied as well.
            response.Headers.Add("authorization", "token-1");
            response.Headers.Add("AuthorizationUserId", "user-1");

            filter.FilterResponse(response);
            var request = filter.FilterRequest(new Request<string>());

            Assert.Equal("token-1", request.Headers["Authorization"]);
            Assert.Equal("user-1", request.Headers["AuthorizationUserId"]);
            Assert.Equal("user-1", filter.UserId);
        }

        [Fact]
        public void FailOverFilter_OnAFailedResponse_ThrowsAwayThePipelinesCommands_AndRunsTheHandlerChainUntilAHandlerStopsIt()
        {
            var pipeline = NewPipeline();
            var log = new List<string>();
            var first = new RecordingHandler(log, "first", false);
            first.SetSuccessor(new RecordingHandler(log, "second", true));
            first.Successor.SetSuccessor(new RecordingHandler(log, "third", false));
            var filter = new FailOverFilter();
            filter.RegisterFailOverChain(first);
            // The first command does not finish by itself, so the second stays queued behind it.
            pipeline.Add(new RecordingCommand(log, "waiting for the server", false));
            pipeline.Add(new RecordingCommand(log, "queued", true));

            // The 200 response runs no handler. The 404 runs first and second, and second stops
            // the chain. The queued command is dropped, so finishing the running one executes
            // nothing more.
            filter.FilterResponse(new Response<string> { HttpCode = 200 });
            filter.FilterResponse(new Response<string> { HttpCode = 404 });
            pipeline.CommandDone();

            Assert.Equal(new[] { "waiting for the server", "first 404", "second 404" }, log);
        }

        [Fact]
        public void RequestFilterSystem_RunsItsFiltersInTheOrderOfRegistration_OnRequestsAndResponses()
        {
            var log = new List<string>();
            var filterSystem = new RequestFilterSystem();
            filterSystem.RegisterFilter(new RecordingFilter(log, "a"));
            filterSystem.RegisterFilter(new RecordingFilter(log, "b"));

            filterSystem.Filter(new Request<string>());
            filterSystem.Filter(new Response<string>());
            // Clear drops both filters, so the last request adds nothing to the log.
            filterSystem.Clear();
            filterSystem.Filter(new Request<string>());

            Assert.Equal(new[] { "a request", "b request", "a response", "b response" }, log);
        }

        [Fact]
        public void CommandPipeline_RunsCommandsInOrder_EachAfterThePreviousIsDone_AndIsBusyWhileABlockingOneRuns()
        {
            var pipeline = NewPipeline();
            var log = new List<string>();
            var busy = new List<bool>();
            pipeline.BusyChanged += busy.Add;
            pipeline.CommandIsDone += command => log.Add("done");

            // Only the first, blocking command runs when added, and the busy flag turns true.
            // Finishing it sets busy to false and runs 2. Command 2 finishes at once, then 3 runs
            // and waits, so busy records exactly true then false.
            pipeline.Add(new RecordingCommand(log, "1", false, true));
            pipeline.Add(new RecordingCommand(log, "2", true));
            pipeline.Add(new RecordingCommand(log, "3", false));
            Assert.Equal(new[] { "1" }, log);

            pipeline.CommandDone();
            Assert.Equal(new[] { "1", "done", "2", "done", "3" }, log);
            Assert.Equal(new[] { true, false }, busy);
        }
    }
}
