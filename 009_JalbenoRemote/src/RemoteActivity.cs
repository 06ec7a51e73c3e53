/*
 * Keeps one schedule service that the host registers through the static Attach, so that remotely
 * created RemoteObject instances can reach it. Each RemoteObject copies that service once, in its
 * constructor, and hands every interface call to it with the same arguments and result. Attach
 * must run before any RemoteObject is built, or the copied field stays null and every call throws
 * NullReferenceException.
 */
using System;

namespace Jalbeno.Remote
{
	public class Cache
	{
		static Cache m_myInstance;
		/// <summary>
		/// Static, so every Cache instance returns the same service.
		/// </summary>
		public static IRemoteDailyScheduleService m_activityService;

		/// <summary>
		/// Private, so GetInstance is the only way to get a Cache.
		/// </summary>
		private Cache()
		{
		}

		/// <summary>
		/// Replaces the shared service, but a RemoteObject already built keeps the one it copied.
		/// </summary>
		public static void Attach(IRemoteDailyScheduleService activityservice)
		{
			m_activityService = activityservice;
		}

		public IRemoteDailyScheduleService GetActivityService()
		{
			return m_activityService;
		}

		public static Cache GetInstance()
		{
			// Built on the first call, and later calls return that same object.
			if (m_myInstance == null)
			{
				m_myInstance = new Cache();
			}
			return m_myInstance;
		}
	}

	public class RemoteObject : MarshalByRefObject, IRemoteDailyScheduleService
	{
		private IRemoteDailyScheduleService m_actserv;

		/// <summary>
		/// Reads the service only once, so a later Attach does not change this object.
		/// </summary>
		public RemoteObject()
		{
			m_actserv = Cache.GetInstance().GetActivityService();
		}

		public string GetNameByMatchCode(string matchCode, int activityId, string cellContent, int PlanLayoutId)
		{
			return m_actserv.GetNameByMatchCode(matchCode, activityId, cellContent, PlanLayoutId);
		}

		public string CastActivity(int activityId, string cellContent, int PlanLayoutId)
		{
			return m_actserv.CastActivity(activityId, cellContent, PlanLayoutId);
		}

		public string[] DeleteCast(int activityId)
		{
			return m_actserv.DeleteCast(activityId);
		}

		public string EditActivity(int activityId, int PlanLayoutId)
		{
			return m_actserv.EditActivity(activityId, PlanLayoutId);
		}

		public bool DeleteActivity(int activityId)
		{
			return m_actserv.DeleteActivity(activityId);
		}

		public string AddActivity(DateTime startDate, DateTime endDate, int planLayoutId)
		{
			return m_actserv.AddActivity(startDate, endDate, planLayoutId);
		}

		public bool DeleteOneCast(string selectedName, int activityId)
		{
			return m_actserv.DeleteOneCast(selectedName, activityId);
		}

		public string AddFreeDays(DateTime date, int planid)
		{
			return m_actserv.AddFreeDays(date, planid);
		}
	}

	/// <summary>
	/// RemoteObject and the attached service both implement this, which lets RemoteObject pass each
	/// call straight through.
	/// </summary>
	public interface IRemoteDailyScheduleService
	{
		string GetNameByMatchCode(string matchCode, int activityId, string cellContent, int PlanLayoutId);

		string CastActivity(int activityId, string cellContent, int PlanLayoutId);

		string[] DeleteCast(int activityId);

		string EditActivity(int activityId, int PlanLayoutId);

		bool DeleteActivity(int activityId);

		string AddActivity(DateTime startDate, DateTime endDate, int planLayoutId);

		bool DeleteOneCast(string selectedName, int activityId);

		string AddFreeDays(DateTime date, int planid);
	}
}
