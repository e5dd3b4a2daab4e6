/*
 * League variant of the opponent repository. It remembers the match day and the opponent's name,
 * and loads the opponent for that day from the server on the first request.
 */
using System;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Network.Commands;
using Evmefen.Framework.Platform;
using Evmefen.Shared.Entities;

namespace Evmefen.Prilaza.Domain.Repositories
{
    public class LigaGegenspielerRepository : GegenspielerRepository
    {
        public int Spieltag { get; set; }
        public string GegenspielerName { get; set; }

        public void Init(int spieltag, string gegenspielerName)
        {
            this.Spieltag = spieltag;
            this.GegenspielerName = gegenspielerName;
        }

        protected override void GetGegenspieler(Action<GegenspielerWrapper> callback, bool isBlocking)
        {
            // With nothing cached, the opponent is fetched for Spieltag, stored, and only then
            // wrapped. Later calls wrap the cached opponent without a request.
            if (this.Cache.Data == null)
            {
                this.CommandPipeline.Add(new GetLigaGegenspielerCommand(this.Spieltag, gegenspieler =>
                {
                    this.SetCacheInternal(gegenspieler);
                    this.CreateGegenspielerWrapper(gegenspieler, callback);
                }));
            }
            else
            {
                this.CreateGegenspielerWrapper(Cache.Data, callback);
            }
        }
    }
}
