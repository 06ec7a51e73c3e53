/*
 * Handles remote requests from a daily schedule plan: it casts people into activities, removes
 * casts, adds, edits or deletes activities, and computes free days for a date. Most public methods
 * look up the activity and the daily schedule plan layout in the global caches on ts_evt. They
 * open dialogs through the view services and write changes through the cast and activity services.
 * They return display text: person names joined with ", ", or a line document followed by "|" and
 * the activity id. Casting by match code runs FindAndCastPerson, then CastByBasicCast, then
 * CastByFutureCast, then PickPerson, and stops at the first step that succeeds or that the user
 * cancels. An empty string, null or false means nothing was found, the request was cancelled or
 * the action failed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Jalbeno.Contract;
using Jalbeno.Core;
using Jalbeno.Core.Interfaces;
using Jalbeno.Core.Settings;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Plan;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;
using Jalbeno.IpcServer.Properties;
using Jalbeno.Remote;

namespace Jalbeno.IpcServer
{
  /// <summary>
  /// The annotation marks the class and all its members as used even though nothing in this code
  /// calls them; they are reached through the IRemoteDailyScheduleService interface.
  /// </summary>
  [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
  public class RemoteDailyScheduleService : IRemoteDailyScheduleService
  {
    #region Felder

    /// <summary>
    /// Writes and deletes casts; every successful cast in this class goes through its SetCast.
    /// </summary>
    private readonly ICastService m_castService;
    private readonly IActivityService m_activityService;
    private readonly IActivityViewService m_activityViewService;
    private readonly IContactService m_contactService;
    private readonly IContactViewService m_contactViewService;
    /// <summary>
    /// Shows the cast, role-selection and delete-cast dialogs and reports delete results.
    /// </summary>
    private readonly ICastViewService m_castViewService;
    private readonly IDailyScheduleService m_dailyScheduleService;
    /// <summary>
    /// Shows the warnings and yes/no questions; the TopMost variants are used for most of them.
    /// </summary>
    private readonly IMessageService m_messageService;
    private readonly IContractService m_contractService;
    /// <summary>
    /// Used only by AddFreeDays and GetContractSettings, for the plan's absence settings and the
    /// free-day calculation.
    /// </summary>
    private IAbsencePlaningViewService m_absencePlaningViewService;
    private ISettingsService m_settingsService;

    #endregion

    /// <summary>
    /// Only stores the dependencies. A service passed as null fails only when a method first uses
    /// it.
    /// </summary>
    public RemoteDailyScheduleService(ICastService castService, IContactService contactService,
                                      IContactViewService contactViewService, IActivityService activityService,
                                      ICastViewService castViewService,
                                      IActivityViewService activityViewService, IDailyScheduleService dailyScheduleService,
                                      IMessageService messageService, IContractService contractService, 
                                      IAbsencePlaningViewService absencePlaningViewService, 
                                      ISettingsService settingsService)
    {
      m_castService = castService;
      m_contactService = contactService;
      m_contactViewService = contactViewService;
      m_activityService = activityService;
      m_castViewService = castViewService;
      m_activityViewService = activityViewService;
      m_dailyScheduleService = dailyScheduleService;
      m_messageService = messageService;
      m_contractService = contractService;
      m_absencePlaningViewService = absencePlaningViewService;
      m_settingsService = settingsService;
    }

    #region IRemoteDailyScheduleService Members

    /// <summary>
    /// Holt von der Applikation den Namen anhand des Kürzels
    /// </summary>
    /// <param name="matchCode">Kürzel oder &quot;+Nachname&quot; oder &quot;+&quot; </param>
    /// <param name="activityId">Id der Tätigkeit</param>
    /// <param name="cellContent">Inhalt der Zelle</param>
    /// <param name="PlanLayoutId">Klassenübersichts ID</param>
    /// <returns>Name wenn gefunden </returns>
    public string GetNameByMatchCode(string matchCode, int activityId, string cellContent, int PlanLayoutId)
    {
      // FindAndCastPerson already writes the cast, so this call looks up a name and changes data
      // at the same time.
      string name = FindAndCastPerson(matchCode, activityId, cellContent, PlanLayoutId);

      if (string.IsNullOrEmpty(name)) 
      {
        return string.Empty;
      }

      // A found name comes back with ", " appended so the caller can place the next name directly
      // after it. An empty result stays empty and gets no separator.
      return name + ", ";
    }

    /// <summary>
    /// Besetzt eine Situation (eine Reihe im Dispoplan)
    /// </summary>
    /// <param name="activityId">Id der Tätigkeit</param>
    /// <param name="cellContent">Inhalt der Zelle</param>
    /// <param name="PlanLayoutId">Tagesdispoplan ID</param>
    /// <returns>Namen der erfolgreich besetzten Personen, ansonsten string.Empty</returns>
    public string CastActivity(int activityId, string cellContent, int PlanLayoutId)
    {
      // The activity comes from DataCache. The plan layout comes from BasicCache and is cast with
      // "as", so a layout that is not a daily schedule also yields null.
      ts_DataActivity activity = ts_evt.DataCache.GetDataByPK<ts_DataActivity_C, ts_DataActivity>(activityId);
      var dailySchedule = ts_evt.BasicCache.GetDataByPK<ts_DataPlanLayout>(ts_BasicData.DailySchedule, PlanLayoutId) as ts_DataDailySchedule;

      // If either lookup fails, nothing is shown and an empty string is returned.
      if (activity == null || dailySchedule == null)
      {
        return string.Empty;
      }

      ts_DataSeason season = activity.Season;
      // The basic cast list offered in the dialog is limited to the child productions of the
      // activity's production parts, the plan's owner groups and the activity's season.
      ts_DataBasicCast_C bc = new ts_DataBasicCast_C(ts_evt.aktConnection, new BasicCastFilter { Productions = activity.Production.ProductionParts.Select(pp=>pp.ChildProduction), OwnerGroups = TreeViewHelper.GetGroupsByNames(dailySchedule.DailyScheduleSettings.OwnerGroups), Season = season });
      bc.LoadPersons();

      // Start and end times are read from the cell text. A missing value falls back to the
      // activity's own start or end.
      var @or = ts_DateTime.GetLastStartAndEnd(cellContent);

      DateTime startDT = @or.ReturnValue.Item1 ?? activity.Start;
      DateTime endDT = @or.ReturnValue.Item2 ?? activity.End;

      // A parsed start later than the end moves the end up to the start, so the period has zero
      // length instead of running backwards. For example, 14:00 and 12:00 become 14:00 to 14:00.
      if (startDT > endDT)
      {
        endDT = startDT;
      }

      var period = new Zeitraum(startDT, endDT);
      OperationResult<IEnumerable<CastInfo>> castResult = m_castViewService.ShowCastDialog(bc, activity, period, true);

      if (castResult.CanceledByUser)
      {
        return string.Empty;
      }      
      
      // A failed dialog result only triggers a warning. The loop below still casts whatever
      // entries the result holds.
      if (!castResult.Success)
      {
        m_messageService.ShowWarningTopMost(castResult.Message);
      }

      List<CastInfo> errList = new List<CastInfo>();
      // Each chosen entry is cast on its own for the same period. Failed entries are collected so
      // their names are left out of the answer.
      foreach (CastInfo castInfo in castResult.ReturnValue)
      {
        if (!m_castService.SetCast(activity, castInfo.Role, castInfo.Person, castInfo.YPos, period.Start, period.End).Success)
        {
          errList.Add(castInfo);
        }
      }

      activity.Cast = null;

      // Failed entries are removed and the rest are reduced to one per person, because the
      // comparer checks only Person. Example: entries A/role1, A/role2 and B, with B failing, give
      // the text for A once.
      List<CastInfo> castInfosdWithoutErrors = castResult.ReturnValue.Except(errList).Distinct(new DynamicEqualityComparer<CastInfo>((a, b) => a.Person == b.Person)).ToList();
      return castInfosdWithoutErrors.JoinToString(", ", a => GetPersonName(a.Person));
    }

    /// <summary>
    /// Löscht eine Besetzung ohne eine Situation zu löschen
    /// </summary>
    /// <param name="activityId">Id der Tätigkeit</param>
    /// <returns>Namen der gelöschten Besetzungen</returns>
    public string[] DeleteCast(int activityId)
    {
      ts_DataActivity activity = ts_evt.DataCache.GetDataByPK<ts_DataActivity_C, ts_DataActivity>(activityId);

      if (activity == null)
      {
        // An unknown activity returns null. A null from the dialog at 165 instead returns a
        // one-element array holding an empty string, so callers can tell the two cases apart.
        return null;
      }

      // Only casts that are not cancelled are offered. The caption is formatted from the activity
      // type name and the short start time.
      IEnumerable<ts_DataCast> persons = m_castViewService.ShowDeleteCastDialog(activity.GetCastWithoutCanceled(), string.Format(Resources.RemoteDailyScheduleService_DeleteCastDialogCaption, activity.ActivityType.Name, activity.Start.ToShortTimeString()));

      if (persons == null)
      {
        return new[] { string.Empty };
      }

      List<ts_DataCast> dataCasts = persons.ToList();
      // DeleteCast returns check objects, and the view service turns them into messages for the
      // user.
      IList<ICheckObjects> castResult = m_castService.DeleteCast(dataCasts);
      m_castViewService.ShowDeleteCastMessages(castResult);

      // Only casts whose IsDeleted flag is now set are removed from the activity's cast list and
      // named in the result. Casts that could not be deleted stay.
      List<ts_DataCast> removeList = dataCasts.Where(c => c.IsDeleted).ToList();
      removeList.ForEach(dc => activity.Cast.Remove(dc));

      return removeList.Select(c => GetPersonName(c.Person)).ToArray();
    }

    /// <summary>
    /// Bearbeitet eine bestehende Situation
    /// </summary>
    /// <param name="activityId">Id der Tätigkeit</param>
    /// <param name="PlanLayoutId">Tagesdispoplan ID</param>
    /// <returns>zurückgemeldeter LineDocument + | + Id der Tätigkeit wenn erfolgreich, ansonsten string.Empty</returns>
    public string EditActivity(int activityId, int PlanLayoutId)
    {
      ts_DataActivity activity = ts_evt.DataCache.GetDataByPK<ts_DataActivity_C, ts_DataActivity>(activityId);

      if (activity == null)
      {
        return string.Empty;
      }

      // The layout may be null here; it is passed on unchanged to CreateNewLineDoc.
      var dailySchedule = ts_evt.BasicCache.GetDataByPK<ts_DataPlanLayout>(ts_BasicData.DailySchedule, PlanLayoutId) as ts_DataDailySchedule;

      // The details dialog runs on its own STA thread. If it does not report success, the edit
      // ends with an empty string.
      if (!ShowActivitydetails(activity))
      {
        return string.Empty;
      }

      // A second confirmation follows the dialog. Any answer other than Yes returns an empty
      // string even though the dialog has already run.
      if (m_messageService.AskYesNoWarning(Core.Properties.Resources.RemoteDailyScheduleService_EditActivity_Question) != MessageServiceResult.Yes)
      {
        return string.Empty;
      }

      // The line document covers the activity's own period. The id is appended after "|", for
      // example the document text followed by "|42".
      return CreateNewLineDoc(activity, activity.Period, dailySchedule) + "|" + activity.ActivityId.ToString();
    }

    /// <summary>
    /// Löscht die Situation und die zugehörigen Besetzungen
    /// </summary>
    /// <param name="activityId">Id der Tätigkeit</param>
    /// <returns>True wenn erfolgreich, andernfalls false</returns>
    public bool DeleteActivity(int activityId)
    {
      ts_DataActivity activity = ts_evt.DataCache.GetDataByPK<ts_DataActivity_C, ts_DataActivity>(activityId);

      if (activity == null)
      {
        return false;
      }

      // The question text is formatted from the activity object itself. Only a Yes answer leads to
      // deletion.
      if (m_messageService.AskYesNoQuestionTopMost(string.Format(Resources.RemoteDailyScheduleService_DeleteActivityQuestionFormat, activity), Resources.RemoteDailyScheduleService_DeleteActivityQuestionCaption) != MessageServiceResult.Yes)
      {
        return false;
      }

      // The view service performs the deletion. On failure its message is shown and false is
      // returned.
      OperationResult result = m_activityViewService.DeleteActivity(activity);

      if (!result.Success)
      {
        m_messageService.ShowWarningTopMost(result.Message);
      }

      return result.Success;
    }

    /// <summary>
    /// Fügt eine Tätigkeit der Datenbank hinzu (ohne zu speichern!)
    /// </summary>
    /// <param name="startDate">Start</param>
    /// <param name="endDate">End</param>
    /// <param name="PlanLayoutId">Tagesdispoplan ID</param>
    /// <returns>zurückgemeldeter LineDocument + | + Id der Tätigkeit wenn erfolgreich, ansonsten string.Empty</returns>
    public string AddActivity(DateTime startDate, DateTime endDate, int PlanLayoutId)
    {
      // The new activity starts at startDate on the empty stage. endDate is not passed to
      // GetNewActivity and only sets the period of the returned line document.
      ts_DataLocation emptyStage = ts_DataLocation_C.GetEmptyStage();
      Zeitraum zeitraum = new Zeitraum(startDate, endDate);
      ts_DataActivity newActivity = m_activityService.GetNewActivity(startDate, emptyStage);

      if (newActivity == null) 
      {
        return string.Empty;
      }

      var dailySchedule = ts_evt.BasicCache.GetDataByPK<ts_DataPlanLayout>(ts_BasicData.DailySchedule, PlanLayoutId) as ts_DataDailySchedule;

      // If the details dialog does not report success, an empty string is returned and the new
      // activity is not reported back.
      if (!ShowActivitydetails(newActivity))
      {
        return string.Empty;
      }

      // Unlike EditActivity, the document covers the requested startDate to endDate, not the
      // activity's period.
      return CreateNewLineDoc(newActivity, zeitraum, dailySchedule) + "|" + newActivity.ActivityId.ToString();
    }

    /// <summary>
    /// Löscht eine Besetzung
    /// </summary>
    /// <param name="selectedName">Name der zu löschen ist zb. 'Nachname, V.' </param>
    /// <param name="activityId">Id der Tätigkeit</param>
    /// <returns>True wenn Erfolgreich, andernfalls false</returns>
    public bool DeleteOneCast(string selectedName, int activityId)
    {
      // After trimming, the text is split at ',' and '/'. Any text containing either character
      // gives more than one part and returns false, so only a bare last name gets further. For
      // example, "Name, A." gives two parts and fails.
      selectedName = selectedName.Trim();
      string[] names = selectedName.Split(new[] { ',', '/' });

      if (names.Length > 1) 
      {
        return false;
      }
      
      ts_DataActivity activity = ts_evt.DataCache.GetDataByPK<ts_DataActivity_C, ts_DataActivity>(activityId);

      // Looks up every person whose last name equals the given text exactly.
      ts_DataPerson_C persons = new ts_DataPerson_C(ts_evt.aktConnection, new PersonFilter { Lastname = names[0], LastnameBy = QueryStringComparer.Equals });

      if (activity == null || persons.Count == 0)
      {
        return false;
      }

      // Loads the casts of those persons on this activity.
      ts_DataCast_C casts = new ts_DataCast_C(ts_evt.aktConnection, new CastFilter() { Activity = activity, Persons = persons });

      // Deletion needs exactly one matching cast. None, or several such as two people with the
      // same last name, return false without deleting anything.
      if (casts.Count != 1) 
      {
        return false;
      }

      IList<ICheckObjects> castResult = m_castService.DeleteCast(casts);
      
      m_castViewService.ShowDeleteCastMessages(castResult);

      // As in DeleteCast, only casts actually flagged as deleted are removed from the activity.
      // True means at least one was removed.
      List<ts_DataCast> removeList = casts.Where(c => c.IsDeleted).ToList();
      removeList.ForEach(dc => activity.Cast.Remove(dc));

      return removeList.Count > 0;
    }
    #endregion

    /// <summary>
    /// Öffnet das Details Fenster einer Tätigkeit und gibt true wenn erfolgreich
    /// </summary>
    /// <param name="activity">Tätigkeit welche im Fenster geöffnet werden soll</param>
    /// <returns>True wenn erfolgreich, andernfalls false</returns>
    private bool ShowActivitydetails(ts_DataActivity activity)
    {
      bool success = false;
      // The dialog runs on a new thread so it gets a single-threaded apartment, which UI dialogs
      // need. The apartment state must be set before Start. Join blocks the caller until the
      // dialog closes, and the closure carries the result back.
      Thread thread = new Thread(() => success = m_activityViewService.ShowActivityDetailsDialog(activity, true).Success);
      thread.SetApartmentState(ApartmentState.STA);
      thread.Start();
      thread.Join();

      return success;
    }

    /// <summary>
    /// Sendet den neuen Inhalt einer Zelle zurück an Nimbus
    /// </summary>
    /// <param name="activity">Tätigkeit welche gebraucht wird um die Situation-Id an Nimbus mitzugeben</param>
    /// <param name="period">Beginn/Ende des Änderungszeitraums und Anzahl der Tage</param>
    /// <param name="dailySchedule">Konfiguration des Dispoplans</param>
    /// <returns>zurückgemeldeter LineDocument</returns>
    private string CreateNewLineDoc(ts_DataActivity activity, Zeitraum period, ts_DataDailySchedule dailySchedule)
    {
      // The document starts at the period's first day and spans its NumDays days for the given
      // plan configuration.
      return m_dailyScheduleService.CreateDocument(activity, new DailySchedulePlanConfiguration { Date = period.Start, Days = period.NumDays, DailySchedule = dailySchedule });
    }

    /// <summary>
    /// Fügt eine Besetzung zu einer Tätigkeit
    /// </summary>
    /// <param name="person">Person die besetzt wird</param>
    /// <param name="activity">Situation wo besetzt wird</param>
    /// <param name="start">Bedarfsstart</param>
    /// <param name="end">Bedarfsende</param>
    /// <returns>Result mit Text wenn ein Problem vorhanden ist</returns>
    private OperationResult CastPersonOnActivity(ts_DataPerson person, ts_DataActivity activity, DateTime? start, DateTime? end)
    {
      // The role comes from GetRole, which may ask the user to choose. A null result is treated as
      // a cancel.
      OperationResult<ts_DataRole> result = GetRole(person, activity.Production);

      if (result == null) 
      {
        return OperationResult.Canceled();
      }

      // A cancel or failure from role selection is returned unchanged, and no cast is written.
      if (result.CanceledByUser || !result.Success)
      {
        return result;
      }

      // The row position is always 1 for a cast made this way.
      return m_castService.SetCast(activity, result.ReturnValue, person, 1, start, end);
    }

    /// <summary>
    /// Holt Rolle wenn vorhanden
    /// </summary>
    /// <param name="person">Person die besetzt wird</param>
    /// <param name="production">Produktion welche besetzt wird</param>
    /// <returns>Result mit Rollenobjekt wenn erfolgreich</returns>
    private OperationResult<ts_DataRole> GetRole(ts_DataPerson person, ts_DataProduction production)
    {
      // Roles are searched in a fixed order: the person's basic casts in the production, then
      // existing casts, then repertoire entries, then a fallback. The first source with any
      // entries decides. One distinct role is taken directly; several open the role selector.
      ts_DataBasicCast_C castList = new ts_DataBasicCast_C(ts_evt.aktConnection, new BasicCastFilter { Person = person, Production = production });

      if (castList.Count > 0)
      {
        List<ts_DataRole> rolesInBasicCasts = castList.Select(bc => bc.Role).Distinct().ToList();

        return rolesInBasicCasts.Count == 1 ? OperationResult.Succeeded(rolesInBasicCasts.First()) : m_castViewService.ShowRoleSelector(rolesInBasicCasts);
      }

      ts_DataCast_C castOfPersonInProduction = new ts_DataCast_C(ts_evt.aktConnection, new CastFilter() { Person = person, Production = production });

      // Existing casts count only if they have a role and that role does not belong to the solo
      // rehearsal production. RoleId is checked before Role is read.
      List<ts_DataCast> rolesInCast = castOfPersonInProduction.Where(c => c.RoleId != 0 && ts_DataProduction_C.GetSoliRehearsalProduction() != c.Role.Production).ToList();

      if (rolesInCast.Count > 0)
      {
        List<ts_DataRole> rolesToCheck = rolesInCast.Select(bc => bc.Role).Distinct().Where(bc => bc.RoleId != 0).ToList();

        return rolesToCheck.Count == 1 ? OperationResult.Succeeded(rolesToCheck.First()) : m_castViewService.ShowRoleSelector(rolesToCheck);
      }

      ts_DataCastRepertoire_C repertoireOfPersonInProduction = new ts_DataCastRepertoire_C(ts_evt.aktConnection, new RepertoireFilter { Production = production, Person = person });

      if (repertoireOfPersonInProduction.Count > 0)
      {
        // Here each repertoire entry contributes its Roles value. A single entry is taken without
        // a dialog.
        return repertoireOfPersonInProduction.Count == 1 ? OperationResult.Succeeded(repertoireOfPersonInProduction.First().Roles) : m_castViewService.ShowRoleSelector(repertoireOfPersonInProduction.Select(bc => bc.Roles).Distinct());
      }

      // With no source at all, the cached role with key 0 is returned as a success, so casting
      // goes ahead without a chosen role.
      return OperationResult.Succeeded(ts_evt.DataCache.GetDataByPK<ts_DataRole_C, ts_DataRole>(0));
    }

    /// <summary>
    /// Zeigt das Person Selektorfenster an
    /// </summary>
    /// <param name="persons">Personen die angezeigt werden sollen</param>
    /// <returns>ts_DataPerson</returns>
    private ts_DataPerson ShowPersonSelector([NotNull] IEnumerable<ts_DataPerson> persons)
    {
      // Returns the contact chosen in the selector, or null when none is chosen.
      ts_DataPerson person = m_contactViewService.ShowContactSelector(persons);

      return person != null ? person : null;
    }

    /// <summary>
    /// Findet und besetzt eine Person anhand des Kürzel bzw ähnlichen Kürzel zu einer zukünftigen Besetzung
    /// </summary>
    /// <param name="activity">Ausgewählte Situation</param>
    /// <param name="start">Bedarfsbeginn</param>
    /// <param name="end">Bedarfsende</param>
    /// <param name="castsInFuture">Liste der zukünftigen Besetzungen</param>
    /// <returns>OperationResult mit den besetzten Namen oder bei Erfolg</returns>
    private OperationResult<string> CastByMatchCodeByFutureCast([NotNull] ts_DataActivity activity, DateTime? start, DateTime? end, [NotNull] IList<CastInfo> castsInFuture)
    {
      // A single candidate is cast directly without a dialog. The cancel, success and failure
      // results are mapped to string results carrying the person's name on success.
      if (castsInFuture.Count == 1)
      {
        CastInfo casts = castsInFuture.First();
        OperationResult castResult = m_castService.SetCast(activity, casts.Role, casts.Person, casts.YPos, start, end);

        if (castResult.CanceledByUser)
        {
          return OperationResult.Canceled<string>();
        }

        if (castResult.Success)
        {
          return OperationResult.Succeeded(GetPersonName(casts.Person));
        }

        return OperationResult.Failed<string>(string.Empty);
      }

      // With several candidates the cast dialog is shown. Only the first entry it returns is cast.
      var cis = m_castViewService.ShowCastDialog(castsInFuture, string.Empty, false);

      if (cis.CanceledByUser)
      {
        return OperationResult.Canceled<string>();
      }

      if (!cis.Success)
      {
        m_messageService.ShowWarningTopMost(cis.Message);
        // Failure returns an empty failed result so the caller can move on to its next fallback.
        return OperationResult.Failed<string>(string.Empty);
      }

      CastInfo ci = cis.ReturnValue.First();
      OperationResult castInfoResult = m_castService.SetCast(activity, ci.Role, ci.Person, ci.YPos, start, end);

      if (castInfoResult.CanceledByUser)
      {
        return OperationResult.Canceled<string>();
      }

      if (castInfoResult.Success)
      {
        return OperationResult.Succeeded(GetPersonName(ci.Person));
      }

      return OperationResult.Failed<string>(string.Empty);
    }

    /// <summary>
    /// Findet und besetzt eine Person anhand des Kürzel bzw ähnlichen Kürzel zu einer Standard-Besetzung
    /// </summary>
    /// <param name="activity">Ausgewählte Situation</param>
    /// <param name="start">Bedarfsbeginn</param>
    /// <param name="end">Bedarfsende</param>
    /// <param name="basicCasts">Liste der Standard-Besetzungen</param>
    /// <param name="persons">Person welche besetzt werden soll</param>
    /// <returns>OperationResult mit den besetzten Namen oder bei Erfolg</returns>
    private OperationResult<string> CastByMatchCodeByBasicCast([NotNull] ts_DataActivity activity, DateTime? start, DateTime? end, [NotNull] IList<ts_DataBasicCast> basicCasts, [NotNull] IEnumerable<ts_DataPerson> persons)
    {
      // Anything other than exactly one basic cast goes to the cast dialog. The callers pass only
      // non-empty lists.
      if (basicCasts.Count != 1)
      {
        return GetBasicCastBySelector(activity, basicCasts, start, end);
      }
      
      var basicCast = basicCasts.First();
      // With a single basic cast, the person to cast is taken from the overlap between that cast's
      // person and the persons found by match code. The cast's GroupPosition is used as the row
      // position.
      var intersect = basicCasts.Select(n => n.Person).Intersect(persons).ToList();

      if (intersect.Count() > 1)
      {
        return GetBasicCastBySelector(activity, new[] { basicCast }, start, end);
      }

      var person = intersect.First();
      OperationResult castResult = m_castService.SetCast(activity, basicCast.Role, person, basicCast.GroupPosition, start, end);

      if (castResult.CanceledByUser)
      {
        return OperationResult.Canceled<string>();
      }

      if (castResult.Success)
      {
        return OperationResult.Succeeded(GetPersonName(person));
      }

      return OperationResult.Failed<string>(string.Empty);
    }

    /// <summary>
    /// Wahlgruppe besetzen
    /// </summary>
    /// <param name="activity">Ausgewählte Situation</param>
    /// <param name="basicCasts">Liste der Standard-Besetzungen</param>
    /// <param name="start">Bedarfsbeginn</param>
    /// <param name="end">Bedarfsende</param>
    /// <returns>OperationResult mit den besetzten Namen oder bei Erfolg</returns>
    private OperationResult<string> GetBasicCastBySelector([NotNull] ts_DataActivity activity, [NotNull] IEnumerable<ts_DataBasicCast> basicCasts, DateTime? start, DateTime? end)
    {
      // The dialog period falls back to the activity's start and end. SetCast below still receives
      // the original start and end, which may be null.
      Zeitraum period = new Zeitraum(start ?? activity.Start, end ?? activity.End);
      OperationResult<IEnumerable<CastInfo>> result = m_castViewService.ShowCastDialog(basicCasts, activity, period, false);

      if (result.CanceledByUser)
      {
        return OperationResult.Canceled<string>();
      }
      
      if (!result.Success)
      {
        m_messageService.ShowWarningTopMost(result.Message);
        return OperationResult.Failed<string>(string.Empty);
      }

      // Only the first entry returned by the dialog is cast.
      var castInfo = result.ReturnValue.First();
      OperationResult castResult = m_castService.SetCast(activity, castInfo.Role, castInfo.Person, castInfo.YPos, start, end);

      if (castResult.CanceledByUser)
      {
        return OperationResult.Canceled<string>();
      }

      if (castResult.Success)
      {
        return OperationResult.Succeeded(GetPersonName(castInfo.Person));
      }

      return OperationResult.Failed<string>(string.Empty);
    }

    /// <summary>
    /// Findet und besetzt eine Person anhand des Kürzel
    /// </summary>
    /// <param name="matchCode">Ausgewählter Kürzel</param>
    /// <param name="activityId">Id der Tätigkeit</param>
    /// <param name="cellContent">Inhalt der Zelle</param>
    /// <param name="PlanLayoutId">Tagesdispoplan ID</param>
    /// <returns>Name der Person wenn erfolgreich, ansonsten string.Empty</returns>
    private string FindAndCastPerson(string matchCode, int activityId, string cellContent, int PlanLayoutId)
    {
      // Null or empty input returns an empty string without any message.
      if (string.IsNullOrEmpty(matchCode))
      {
        return string.Empty;
      }

      // A lone "+" has no name to search, so it shows the "no persons found" warning straight
      // away.
      if (matchCode == "+")
      {
        m_messageService.ShowWarningTopMost(Resources.RemoteDailyScheduleService_FindAndCastPerson_NoPersonsFoundMessage);
        return string.Empty;
      }

      // A leading '+' switches to search by last name. That skips the basic cast and future cast
      // steps and goes straight to PickPerson. For example, "+Name" searches for "Name".
      bool searchBylastName = matchCode.StartsWith("+");
      string name = searchBylastName ? matchCode.Substring(1) : matchCode;

      // The same match code lookup serves both modes. No hits ends with a warning.
      List<ts_DataPerson> persons = m_contactService.GetContactByMatchCode(name).ToList();

      if (persons.Count == 0)
      {
        m_messageService.ShowWarningTopMost(Resources.RemoteDailyScheduleService_FindAndCastPerson_NoPersonsFoundMessage);
        return string.Empty;
      }

      var dailySchedule = ts_evt.BasicCache.GetDataByPK<ts_DataPlanLayout>(ts_BasicData.DailySchedule, PlanLayoutId) as ts_DataDailySchedule;
        
      if (dailySchedule == null) 
      {
        return string.Empty;
      }
      ts_DataActivity activity = m_activityService.GetActivity(activityId);
      // Whitespace and en dashes are normalized before the cell's times are parsed. Item1 is the
      // start and Item2 the end.
      OperationResult<Tuple<DateTime?, DateTime?>> @or = ts_DateTime.GetLastStartAndEnd(RemoveAutocorrect(cellContent));

      if (!searchBylastName)
      {
        IList<ts_DataOwnerGroup> groups = TreeViewHelper.GetGroupsByNames(dailySchedule.DailyScheduleSettings.OwnerGroups);
        // End is passed before start because CastByBasicCast and CastByFutureCast declare their
        // parameters in that order.
        var res = CastByBasicCast(name, @or.ReturnValue.Item2, @or.ReturnValue.Item1, persons, activity, groups);

        if (res.CanceledByUser)
        {
          return string.Empty;
        }

        if (res.Success)
        {
          return res.ReturnValue;
        }

        // Runs only when the basic cast step neither succeeded nor was cancelled.
        res = CastByFutureCast(name, @or.ReturnValue.Item2, @or.ReturnValue.Item1, activity, persons, groups);

        if (res.CanceledByUser)
        {
          return string.Empty;
        }

        if (res.Success)
        {
          return res.ReturnValue;
        }
      }

      // Persons whose match code equals the input exactly, compared with ==, narrow the choice
      // when there is exactly one. For example, if the search for "AB" also returned "ABX", only
      // the "AB" person is cast and no selector appears. Otherwise all found persons go to the
      // selector.
      List<ts_DataPerson> matchedPersons = persons.Where(a => a.MatchCode == name).ToList();

      if (matchedPersons.Count == 1)
      {
        return PickPerson(activity, @or, matchedPersons);
      }

      return PickPerson(activity, @or, persons);
    }

    #region Hilfsmethoden

    /// <summary>
    /// Entfernt Autokorrekturen
    /// </summary>
    /// <param name="value">Text der bereinigt werden soll</param>
    /// <returns>Sauberer Text</returns>
    private string RemoveAutocorrect(string value)
    {
      // Removes all whitespace and turns each run of en dashes (U+2013) into one hyphen. For
      // example, "10:00 – 12:00" becomes "10:00-12:00".
      value = Regex.Replace(value, "(\\s+)", "");
      value = Regex.Replace(value, "(\\u2013+)", "-");

      return value;
    }

    /// <summary>
    /// Besetzt eine Person zu einer zukünftigen Situation
    /// </summary>

    private OperationResult<string> CastByFutureCast(string matchCode, DateTime? end, DateTime? start, [NotNull] ts_DataActivity activity, [NotNull] IEnumerable<ts_DataPerson> persons, IEnumerable<ts_DataOwnerGroup> ownerGroups)
    {
      // Collects casts of the found persons in the activity's production and owner groups, in
      // rehearsal activities, from the activity's date to the end of the base date period.
      ts_DataCast_C allCasts = new ts_DataCast_C(ts_evt.aktConnection, new CastFilter { Period = new Zeitraum(activity.Date, ts_DateTime.BaseDatePeriod.End), Persons = persons, Production = activity.Production, Groups = ownerGroups, BaseCategorys = ts_DataActivityType_C.ts_BaseCategorys.Rehearsal });

      // Reduces the casts to one CastInfo per person and role pair, each with row position 0.
      var ciDistinctCasts = allCasts.Select(c => new CastInfo(c.Person, c.Role, 0, c.CastOrderIndex)).Distinct(new DynamicEqualityComparer<CastInfo>((ci1, ci2) => ci1.Person == ci2.Person && ci1.Role == ci2.Role)).ToList();

      if (ciDistinctCasts.Count > 0)
      {
        // Casts of persons whose match code equals the input are tried first. If that attempt
        // neither succeeds nor is cancelled, every collected cast is offered.
        List<CastInfo> ciMatchedCode = ciDistinctCasts.Where(bc => bc.Person.MatchCode == matchCode).ToList();

        if (ciMatchedCode.Count > 0)
        {
          var result = CastByMatchCodeByFutureCast(activity, start, end, ciMatchedCode);

          if (result.CanceledByUser || result.Success)
          {
            return result;
          }
        }

        var res = CastByMatchCodeByFutureCast(activity, start, end, ciDistinctCasts);

        if (res.CanceledByUser || res.Success)
        {
          return res;
        }
      }

      return OperationResult.Failed<string>(string.Empty);
    }

    /// <summary>
    /// Besetzt eine Person nach Standardbesetzung
    /// </summary>
    private OperationResult<string> CastByBasicCast(string matchCode, DateTime? end, DateTime? start, IEnumerable<ts_DataPerson> persons, [NotNull] ts_DataActivity activity, IEnumerable<ts_DataOwnerGroup> ownerGroups)
    {
      // Materializes the persons once, because the list is used by the filter and again by the
      // per-cast checks.
      List<ts_DataPerson> personList = persons as List<ts_DataPerson> ?? persons.ToList();
      // Loads the basic casts of the found persons for the activity's season and production,
      // limited to the plan's owner groups.
      ts_DataBasicCast_C basicCasts = new ts_DataBasicCast_C(ts_evt.aktConnection, new BasicCastFilter { Persons = personList, Season = activity.Season, Production = activity.Production, OwnerGroups = ownerGroups });

      if (basicCasts.Count > 0)
      {
        // Basic casts whose person's match code matches via EqualsIC are tried first, then the
        // whole list, as in CastByFutureCast.
        List<ts_DataBasicCast> listWitMatchcode = basicCasts.Where(n => n.Person.MatchCode.EqualsIC(matchCode)).ToList();

        if (listWitMatchcode.Count > 0)
        {
          var result = CastByMatchCodeByBasicCast(activity, start, end, listWitMatchcode, personList);

          if (result.CanceledByUser || result.Success)
          {
            return result;
          }
        }

        var res = CastByMatchCodeByBasicCast(activity, start, end, basicCasts, personList);

        if (res.CanceledByUser || res.Success)
        {
          return res;
        }
      }

      return OperationResult.Failed<string>(string.Empty);
    }

    /// <summary>
    /// Person besetzen anhand eines Namens
    /// </summary>
    private string PickPerson([NotNull] ts_DataActivity activity, [NotNull] OperationResult<Tuple<DateTime?, DateTime?>> operationResult, [NotNull] IList<ts_DataPerson> persons)
    {
      // A single candidate is cast without asking. Several open the person selector, and a null
      // choice returns an empty string.
      var result = persons.Count == 1 ? persons.First() : ShowPersonSelector(persons);

      if (result != null)
      {
        OperationResult castResult = CastPersonOnActivity(result, activity, operationResult.ReturnValue.Item1, operationResult.ReturnValue.Item2);

        if (castResult.CanceledByUser)
        {
          return string.Empty;
        }

        // After a failed cast the warning is shown and the person's name is still returned.
        if (!castResult.Success)
        {
          m_messageService.ShowWarningTopMost(castResult.Message);
        }

        return GetPersonName(result);
      }

      return string.Empty;
    }

    /// <summary>
    /// Gibt den Personennamen zurück
    /// </summary>
    /// <param name="person">Ausgewählte Person</param>
    /// <returns>Personenname</returns>
    private string GetPersonName([NotNull] ts_DataPerson person)
    {
      // Builds the person text from the last name and the first-name code. Every name returned by
      // this class comes from here.
      return person.LastName.Add(person.FirstNameCode, " ", ".");
    }
    #endregion

    public string AddFreeDays(DateTime date, int planid)
    {
      // Clears the whole BasicCache first, so the plan and all later BasicCache lookups are read
      // again from the source.
      ts_evt.BasicCache.Clear();
      var plan = ts_evt.BasicCache.GetDataByPK<ts_DataPlanLayout>(ts_BasicData.DailySchedule, planid) as ts_DataDailySchedule;

      if (plan == null) 
      {
        return string.Empty;
      }

      // The plan's absence planning settings supply departments, contract types and the
      // new-absences flag. Null ends with an empty string.
      DailyScheduleAbsencePlaningSettings settings = GetContractSettings(planid);

      if (settings == null)
      {
        return string.Empty;
      }

      IEnumerable<ts_DataDepartment> departments = TreeViewHelper.GetDepartmentsByNames(settings.DepartmentNames);
      // Permission groups come from the plan's OwnerGroupsPersons, not from the OwnerGroups used
      // for casting.
      IList<ts_DataOwnerGroup> ownerGroups = TreeViewHelper.GetGroupsByNames(plan.DailyScheduleSettings.OwnerGroupsPersons);

      // Selects persons only, no companies, who match the groups, contract types and departments
      // and fall within the single-day period of the date.
      var persons = new ts_DataPerson_C(ts_evt.aktConnection, new PersonFilter()
      {
        CompanyOrPerson = PersonFilter.CompanyPerson.Person,
        PermissionGroups = ownerGroups,
        ContractTypes = TreeViewHelper.GetContractTypesByNames(settings.ContractTypeNames),
        Departments = departments,
        Period = new Zeitraum(date)
      }).ToArray();

      // No persons, or only null entries, show a warning and return an empty string.
      if (persons.Length == 0 || persons.All(n=>n == null))
      {
        m_messageService.ShowWarningTopMost(Resources.RemoteDailyScheduleService_CreateFreeDays_NoPersons_Message);
        return string.Empty;
      }

      // The absence view service computes the result text for the date. OnlyNewAbsences is passed
      // through from the settings.
      return m_absencePlaningViewService.CalculateAbsenceModelsForDate(date, persons, settings.OnlyNewAbsences);
    }

    private Core.Interfaces.DailyScheduleAbsencePlaningSettings GetContractSettings(int planid)
    {
      // Asks the absence planning view service for the settings of this plan id.
      var obj = m_absencePlaningViewService.GetDailyScheduleSettings(planid);

      return obj;
    }
  }
}
