/*
 * Service over the checklist template, checklist and checklist item repositories. Templates can be
 * added, updated and deleted. Checklists and items can only be added, and checklists are read back
 * per user.
 */
using System.Collections.Generic;
using System.Linq;
using IncuBird.Domain.Model;
using IncuBird.Infrastructure.Repositories;

namespace IncuBird.ApplicationLayer
{
    public class ChecklistService
    {
        public List<UserChecklistItemTemplate> GetAllTemplates()
        {
            return RepositoryFactory.GetRepository<UserChecklistItemTemplate>().GetAll();
        }

        public void AddItemTemplate(UserChecklistItemTemplate template)
        {
            RepositoryFactory.GetRepository<UserChecklistItemTemplate>().Add(template);
        }

        public void UpdateItemTemplate(UserChecklistItemTemplate template)
        {
            RepositoryFactory.GetRepository<UserChecklistItemTemplate>().Update(template);
        }

        public void DeleteItemTemplate(UserChecklistItemTemplate template)
        {
            RepositoryFactory.GetRepository<UserChecklistItemTemplate>().Delete(template);
        }

        public void AddUserChecklist(UserChecklist checklist)
        {
            RepositoryFactory.GetRepository<UserChecklist>().Add(checklist);
        }

        /// <summary>
        /// UserName is compared by exact, case-sensitive string equality. Results keep stored
        /// order, which is ascending Id order because Add appends each record with the next Id.
        /// </summary>
        public List<UserChecklist> GetChecklistsForUser(string user)
        {
            return RepositoryFactory.GetRepository<UserChecklist>().GetAll().Where(c => c.UserName == user).ToList();
        }

        public void AddUserChecklistItem(UserChecklistItem item)
        {
            RepositoryFactory.GetRepository<UserChecklistItem>().Add(item);
        }
    }
}
