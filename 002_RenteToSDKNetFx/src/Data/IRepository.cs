/*
 * Declares the data-access contract: insert, delete, query by expression predicate, list all, and
 * fetch one entity. The two-parameter form lets the id type differ from the entity type.
 */
using System;
using System.Linq;
using System.Linq.Expressions;

namespace RenteTo.SDK.NetFx.Data
{
    public interface IRepository<T>
    {
        void Insert(T entity);
        void Delete(T entity);
        IQueryable<T> SearchFor(Expression<Func<T, bool>> predicate);
        IQueryable<T> GetAll();
        T GetById(T id);
    }

    public interface IRepository<T0, T1>
    {
        void Insert(T0 entity);
        void Delete(T0 entity);
        IQueryable<T0> SearchFor(Expression<Func<T0, bool>> predicate);
        IQueryable<T0> GetAll();
        T0 GetById(T1 id);
    }
}
