using System;
using System.Collections.Generic;
using AlmeTix.Shared.Models;

namespace AlmeTix.Shared.ViewModels.BrandsDirectory
{
    /// <summary>
    /// The departments of the brands directory's picker. Choosing another department than the one
    /// shown raises DepartmentChanged; the picker's first selection does not.
    /// </summary>
    public class DepartmentsViewModel : BaseViewModel
    {
        private List<Department> _departments;
        private Department _selectedDepartment;

        public event Action<Department> DepartmentChanged;

        public List<Department> Departments
        {
            get => _departments;
            set => SetProperty(ref _departments, value);
        }

        public Department SelectedDepartment
        {
            get => _selectedDepartment;
            set
            {
                var previous = _selectedDepartment;
                if (SetProperty(ref _selectedDepartment, value) && previous != null && value != null)
                {
                    DepartmentChanged?.Invoke(value);
                }
            }
        }
    }
}
