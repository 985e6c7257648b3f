/*
 * Publish templates are added as objects, removed by Guid and loaded as a sequence.
 */
using System;
using System.Collections.Generic;
using Core.Contract.Publishing;

namespace Core.Contract.Interfaces.Spitfire
{
    public interface IPublishingService
    {
        void AddTemplate(PublishTemplate template);

        void RemoveTemplate(Guid templateId);

        IEnumerable<PublishTemplate> LoadTemplates();
    }
}
